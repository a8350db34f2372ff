using UnityEngine;

/// <summary>
/// Jump smoke: two puffs grow, drift apart and fade, then the effect destroys itself.
/// </summary>
[System.Serializable]
public class JumpEffect : MonoBehaviour
{
	// instance variables
	public Color tintColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public Transform smoke01Transform;
	public Transform smoke02Transform;
	public Renderer smoke01Renderer;
	public Renderer smoke02Renderer;
	
	// Update is called once per frame
	public void Update () {
		// early return when the game is paused
		if(LoopHandler.gameInPause)
			return;
			
		// get the delta time for the frame
		float deltaTime = Time.deltaTime;
		// Clamp to 1/16 s so a long frame cannot skip most of the fade.
		if(deltaTime >= 0.0625f)
			deltaTime = 0.0625f;
			
		// update the particle object zoom
		smoke01Transform.localScale = smoke01Transform.localScale + new Vector3(deltaTime * 3, deltaTime * 3);
		smoke02Transform.localScale = smoke02Transform.localScale + new Vector3(deltaTime * 3, deltaTime * 3);
				
		// update both smoke sprites
		Vector3 smoke01Pos = smoke01Transform.position;
		// The two puffs move in opposite directions along x at the same speed.
		smoke01Pos.x = smoke01Transform.position.x + -deltaTime * 0.075f;
		smoke01Transform.position = smoke01Pos;
		Vector3 smoke02Pos = smoke02Transform.position;
		smoke02Pos.x = smoke02Transform.position.x + deltaTime * 0.075f;
		smoke02Transform.position = smoke02Pos;
		
		// update fading
		tintColor.a -= deltaTime * 0.75f;
		// Both puffs share one tint, so they fade together. The alpha drops 0.75 per second, so
		// from 1 it reaches zero after about 1.33 s.
		smoke01Renderer.material.SetColor("_TintColor", tintColor);
		smoke02Renderer.material.SetColor("_TintColor", tintColor);
				
		// destroy the sprite after some time
		if(tintColor.a <= 0)
		{
			// desotry the particle object from view
			Destroy(gameObject);
		}
		
	}// Update ---------------------------------------------------------
	
}// class JumpEffect ------------------------------------------------
