/*
 * Pulses the alpha of the material's tint colour between 0.5 and 1 each frame, fading down at 6
 * per second and up at 4 per second, and holds while the game is paused.
 */
using UnityEngine;

[System.Serializable]
public class GlowFx : MonoBehaviour
{	
	private int glowAnimState = 0;
	
	public Color glowColor;
	public MeshRenderer objectRenderer;
	
	public GlowFx()
	{
		glowColor = Color.white;
	}

	public virtual void Awake ()
	{
		objectRenderer = (MeshRenderer)this.renderer;	
	}
	
	public virtual void Update ()
	{	
		if (LoopHandler.gameInPause) return;
		
		float speedMultiplier = Time.deltaTime;
	    // Clamping the frame time stops a long frame from overshooting, so each step changes alpha
	    // by at most 0.375.
	    if (speedMultiplier > 0.0625f) speedMultiplier = 0.0625f;
	   
		if (glowAnimState == 0)
		{
			glowColor.a -= speedMultiplier * 6;
			
			if (glowColor.a <= 0.5f) 
			{
				glowAnimState = 1;
				glowColor.a = 0.5f;
			}
		}
		else if (glowAnimState == 1)
		{
			glowColor.a += speedMultiplier * 4;
			
			if (glowColor.a >= 1f) 
			{
				glowAnimState = 0;
				glowColor.a = 1f;
			}
		}
		
		objectRenderer.material.SetColor("_TintColor", glowColor);
	}
	
	public virtual void Main(){}
}
