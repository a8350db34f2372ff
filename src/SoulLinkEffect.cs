/*
 * Draws a two-point line beam from a linked enemy to the player, fading the beam and the enemy's
 * aura in and out. Init stores the enemy transform and aura renderer, shows the aura and enters
 * INIT. Update raises both alphas to 1 and then moves to LIVE, where it waits for the player to be
 * DEAD or ZOMBIE. It then fades to 0 in CLEAR and deactivates both objects as ZOMBIE. Clear forces
 * the fade-out from outside, and on every unpaused frame with an enemy set, the beam endpoints
 * follow their targets and the beam texture scrolls.
 */
using UnityEngine;
using System;

[Serializable]
public class SoulLinkEffect : MonoBehaviour {
	
	[NonSerialized]
	public static int INIT = 0, LIVE = 1, CLEAR = 2, ZOMBIE = 3, NONE = -1;
	
	public int effectState;
	public Color soulLinkColor01, soulLinkColor02;
	
  	private Transform objectTransform;
	private LineRenderer objectRenderer;
	// Entity to be "Linked"
	private Transform enemyA2Transform;
	private Renderer enemyA2AuraRenderer;
	
	public SoulLinkEffect () {
		effectState = NONE;
	}
	
  	/// <summary>
  	/// The cast to LineRenderer throws InvalidCastException if the attached renderer is another
  	/// type.
  	/// </summary>
  	public void Awake () {
    	objectTransform = transform;
    	objectRenderer = (LineRenderer) this.renderer;
  	}
	
	/// <summary>
	/// eTransform must have a parent, because the beam's X is set to the negated X of that parent.
	/// </summary>
	public void Init (Transform eTransform, Renderer eAuraRenderer) {		
		enabled = true;
		effectState = INIT;
		
		enemyA2Transform = eTransform;
		enemyA2AuraRenderer = eAuraRenderer;
		enemyA2AuraRenderer.enabled = true;
		
		// Reduce offset to make "Link" to appear from "inside" of the "Talisman"
		objectTransform.position
			= new Vector3(- enemyA2Transform.parent.position.x,
				objectTransform.position.y, objectTransform.position.z);
	}
	
	public void Update () {
		if(LoopHandler.gameInPause) return;
		
		float deltaTime = Time.deltaTime; 
		if (deltaTime > 0.0625f) deltaTime = 0.0625f;
		
		if(effectState == INIT) {
			
			// Alpha can overshoot 1 by up to one step; the else branch snaps it to exactly 1, so
			// the equality test below can pass.
			if(soulLinkColor01.a < 1)
				soulLinkColor01.a += 4 * deltaTime; // 0.25 sec
			else if(soulLinkColor01.a != 1)
				soulLinkColor01.a = 1;
			
			if(soulLinkColor02.a < 1)
				soulLinkColor02.a += 2 * deltaTime; // 0.5 sec
			else if(soulLinkColor02.a != 1)
				soulLinkColor02.a = 1;
			
			enemyA2AuraRenderer.material.SetColor("_TintColor", soulLinkColor01);
			objectRenderer.SetColors(soulLinkColor01, soulLinkColor02);
			
			// LIVE starts only when both alphas are exactly 1; the aura takes 0.25 s to reach it
			// and the beam end 0.5 s.
			if(soulLinkColor01.a == 1 && soulLinkColor02.a == 1)
				effectState = LIVE;
		}
		else if(effectState == LIVE) {
			if(PlayerHandler.playerState == PlayerHandler.DEAD || 
				PlayerHandler.playerState == PlayerHandler.ZOMBIE) 
				effectState = CLEAR;
		}	
		else if(effectState == CLEAR) {
			// Mirrors the fade-in: each alpha is snapped to exactly 0 once it goes below, so the
			// ZOMBIE test can match.
			if(soulLinkColor01.a > 0)
				soulLinkColor01.a -= 6 * deltaTime; // 0.1667 sec
			else if(soulLinkColor01.a != 0)
				soulLinkColor01.a = 0;
			
			if(soulLinkColor02.a > 0)
				soulLinkColor02.a -= 3 * deltaTime; // 0.33334 sec
			else if(soulLinkColor02.a != 0)
				soulLinkColor02.a = 0;
				
			enemyA2AuraRenderer.material.SetColor("_TintColor", soulLinkColor01);
			objectRenderer.SetColors(soulLinkColor01, soulLinkColor02);
			
			// Deactivates both the beam and the aura's object once both ends are fully
			// transparent.
			if(soulLinkColor01.a == 0 && soulLinkColor02.a == 0) {
				effectState = ZOMBIE;
    			gameObject.active = false;
				enemyA2AuraRenderer.gameObject.active = false;
			}
		}
		
		// Render if "alive"
		if(enemyA2Transform != null) {
			// The player end sits at camera X minus DIST_FROM_CAM_X, at the player's current Y, on
			// the stage Z plane.
			Vector3 tempVC3 = new Vector3(CameraHandler.camCurrentXPos
								 - PlayerHandler.DIST_FROM_CAM_X,
								PlayerHandler.playerCurrentYPos, 
								StageHandler.STAGE_Z_POS);
			
			objectRenderer.SetPosition(0, enemyA2Transform.position);
			objectRenderer.SetPosition(1, tempVC3);
			
			// Animate beam from positive to negative in the X-Axis
			renderer.material.mainTextureOffset 
				= new Vector2(renderer.material.mainTextureOffset.x + deltaTime, 
				renderer.material.mainTextureOffset.y);
			
			if(renderer.material.mainTextureOffset.x > 1)
				renderer.material.mainTextureOffset 
					= new Vector2(renderer.material.mainTextureOffset.x - 1, 
					renderer.material.mainTextureOffset.y);
		}
	}
	
	/// <summary>
	/// Re-enables the component and jumps straight to the fade-out; an aura renderer already stored
	/// by Init is kept rather than replaced.
	/// </summary>
	public void Clear (Renderer eAuraRenderer) {
		if(!enabled) enabled = true;
		
		effectState = CLEAR;
		
		if(enemyA2AuraRenderer == null) enemyA2AuraRenderer = eAuraRenderer;
	}
	
	public void Main () {}
}
