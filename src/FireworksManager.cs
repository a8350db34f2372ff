/*
 * Runs four firework sprites, each on its own spawn timer and grow-then-fade cycle. Every unpaused
 * frame, Update adds a capped time step to all four timers. When a timer reaches its TTL and that
 * sprite is idle (NONE or VANISHED), the sprite respawns: it gets a random X near the camera, a
 * random Z rotation and a full tint, then enters SCALE_UP. A per-sprite state machine grows the
 * sprite until its X scale reaches 4, then shrinks and fades it in SCALE_DW until alpha hits 0,
 * and finally resets it as VANISHED. Init activates the objects and loads their shared texture,
 * and Clear reverses both steps.
 */
using UnityEngine;
using System;

[Serializable]
public class FireworksManager : MonoBehaviour {
	
	/// <summary>
	/// State codes used by all four sprites; NONE and VANISHED are the only states from which a
	/// sprite may respawn.
	/// </summary>
	[NonSerialized]
	public static int SCALE_UP = 0, SCALE_DW = 1, VANISHED = 2, NONE = -1;
	
	private int fire01State;
	private int fire02State;
	private int fire03State;
	private int fire04State;
	
	/// <summary>
	/// Seconds since the last spawn; a spawn subtracts the TTL instead of zeroing, so any overshoot
	/// carries into the next wait.
	/// </summary>
	private float fire01Timer;
	private float fire02Timer;
	private float fire03Timer;
	private float fire04Timer;
	
	/// <summary>
	/// Wait before the next spawn; the constructor staggers the first spawns at 3, 4, 5 and 6
	/// seconds, and each respawn redraws it between 0 and 5.
	/// </summary>
	private float fire01TTL;
	private float fire02TTL;
	private float fire03TTL;
	private float fire04TTL;
	
	/// <summary>
	/// Only the alpha of each tint is changed by Update: it fades during SCALE_DW and is restored
	/// to 1 on vanish.
	/// </summary>
	public Color tintColor01, tintColor02, tintColor03, tintColor04;
	
	/// <summary>
	/// Transforms and renderers must be assigned before Init, since LoadAssets and Update
	/// dereference them without checks.
	/// </summary>
	public Transform fire01Transform, fire02Transform, 
		fire03Transform, fire04Transform;
	
	public Renderer fire01Renderer, fire02Renderer, fire03Renderer, fire04Renderer;
	
	/// <summary>
	/// Sets field defaults; serialized inspector values for the public tint colors are applied
	/// after construction and may replace these.
	/// </summary>
	public FireworksManager () {

		fire01State = NONE;
		fire02State = NONE;		
		fire03State = NONE;
		fire04State = NONE;

		fire01TTL = 3.0f;
		fire02TTL = 4.0f;
		fire03TTL = 5.0f;
		fire04TTL = 6.0f;
		
		tintColor01 = new Color(1, 1, 1, 1);
		tintColor02 = new Color(1, 1, 1, 1);
		tintColor03 = new Color(1, 1, 1, 1);
		tintColor04 = new Color(1, 1, 1, 1);
	}
	
	/// <summary>
	/// Loads one texture from Resources and assigns it to all four renderers; reading .material
	/// gives each renderer its own material instance.
	/// </summary>
	public void LoadAssets () {
		Texture2D particleTexture 
			= (Texture2D) Resources.Load("Texture/InGame_Backgrounds/firework_256");
		
		fire01Renderer.material.mainTexture = particleTexture;
		fire02Renderer.material.mainTexture = particleTexture;
		fire03Renderer.material.mainTexture = particleTexture;
		fire04Renderer.material.mainTexture = particleTexture;
	}
	
	/// <summary>
	/// Drops the texture reference from each sprite's material.
	/// </summary>
	public void UnloadAssets () {
		fire01Renderer.material.mainTexture = null;
		fire02Renderer.material.mainTexture = null;
		fire03Renderer.material.mainTexture = null;
		fire04Renderer.material.mainTexture = null;
	}
	
	/// <summary>
	/// Activates this object and the four sprite objects, then loads the texture, so Init must run
	/// before the sprites are to show.
	/// </summary>
	public void Init () {
		gameObject.active = true;
		fire01Transform.gameObject.active = true;
		fire02Transform.gameObject.active = true;
		fire03Transform.gameObject.active = true;
		fire04Transform.gameObject.active = true;
		
		LoadAssets();
	}
	
	public void Update () {
		
		if(LoopHandler.gameInPause) return;
		
		float deltaTime = Time.deltaTime; 
		// Caps the step at 1/16 s, so a 0.2 s frame advances timers, scale and fade by only 0.0625
		// s instead of skipping most of a phase.
		if (deltaTime > 0.0625f) deltaTime = 0.0625f;
		
		// Timers keep running while a sprite animates; if a timer passes its TTL mid-cycle, the
		// sprite respawns on the first frame after it vanishes.
		fire01Timer += deltaTime; 
		fire02Timer += deltaTime; 
		fire03Timer += deltaTime; 
		fire04Timer += deltaTime; 
		
		float tempXOffset = 0, resetYOffset = 0.25f, fwZ = StageHandler.STAGE_Z_POS,
			angleRand = 0;
		
		// Both the timer and the idle state must hold; a sprite still in SCALE_UP or SCALE_DW is
		// never restarted.
		if(fire01Timer >= fire01TTL) 
			if(fire01State == NONE || fire01State == VANISHED) {
			fire01Timer -= fire01TTL;
			fire01TTL = UnityEngine.Random.Range(0, 1f) * 5;
			fire01State = SCALE_UP;
			
			// X is drawn within camera X ± (DIST_FROM_CAM_X + 0.12); sprites 2 to 4 use a 0.15
			// margin.
			tempXOffset = UnityEngine.Random.Range(
									CameraHandler.camCurrentXPos 
									- PlayerHandler.DIST_FROM_CAM_X - 0.12f,
									CameraHandler.camCurrentXPos 
									+ PlayerHandler.DIST_FROM_CAM_X + 0.12f);
			// The int overload returns 0 to 359 degrees.
			angleRand = UnityEngine.Random.Range(0, 360);
			
			// World position sets X and Z; the next statement then forces local Y to 0.25 whatever
			// the parent's offset.
			fire01Transform.position = new Vector3(tempXOffset, resetYOffset, fwZ);
			
			fire01Transform.localPosition 
				= new Vector3(fire01Transform.localPosition.x, resetYOffset, 
					fire01Transform.localPosition.z);
			
			fire01Transform.localEulerAngles 
				= new Vector3(0, 0, angleRand);
				
			// Pushes the reset tint to the material before showing the sprite, so it does not
			// appear with the previous cycle's faded alpha.
			fire01Renderer.material.SetColor("_TintColor", tintColor01);
			fire01Renderer.enabled = true;
		}
		
		if(fire02Timer >= fire02TTL) 
			if(fire02State == NONE || fire02State == VANISHED) {
			fire02Timer -= fire02TTL;
			fire02TTL = UnityEngine.Random.Range(0, 1f) * 5;
			fire02State = SCALE_UP;
			
			tempXOffset = UnityEngine.Random.Range(
									CameraHandler.camCurrentXPos 
									- PlayerHandler.DIST_FROM_CAM_X - 0.15f,
									CameraHandler.camCurrentXPos 
									+ PlayerHandler.DIST_FROM_CAM_X + 0.15f);
			angleRand = UnityEngine.Random.Range(0, 360);
			
			fire02Transform.position = new Vector3(tempXOffset, resetYOffset, fwZ);
			
			fire02Transform.localPosition 
				= new Vector3(fire02Transform.localPosition.x, resetYOffset, 
					fire02Transform.localPosition.z);
			
			fire02Transform.localEulerAngles 
				= new Vector3(0, 0, angleRand);
				
			fire02Renderer.material.SetColor("_TintColor", tintColor02);
			fire02Renderer.enabled = true;
		}
		
		if(fire03Timer >= fire03TTL) 
			if(fire03State == NONE || fire03State == VANISHED) {
			fire03Timer -= fire03TTL;
			fire03TTL = UnityEngine.Random.Range(0, 1f) * 5;
			fire03State = SCALE_UP;
			
			tempXOffset = UnityEngine.Random.Range(
									CameraHandler.camCurrentXPos 
									- PlayerHandler.DIST_FROM_CAM_X - 0.15f,
									CameraHandler.camCurrentXPos 
									+ PlayerHandler.DIST_FROM_CAM_X + 0.15f);
			angleRand = UnityEngine.Random.Range(0, 360);
			
			fire03Transform.position = new Vector3(tempXOffset, resetYOffset, fwZ);
			
			fire03Transform.localPosition 
				= new Vector3(fire03Transform.localPosition.x, resetYOffset, 
					fire03Transform.localPosition.z);
			
			fire03Transform.localEulerAngles 
				= new Vector3(0, 0, angleRand);
				
			fire03Renderer.material.SetColor("_TintColor", tintColor03);
			fire03Renderer.enabled = true;
		}
		
		if(fire04Timer >= fire04TTL) 
			if(fire04State == NONE || fire04State == VANISHED) {
			fire04Timer -= fire04TTL;
			fire04TTL = UnityEngine.Random.Range(0, 1f) * 5;
			fire04State = SCALE_UP;
			
			tempXOffset = UnityEngine.Random.Range(
									CameraHandler.camCurrentXPos 
									- PlayerHandler.DIST_FROM_CAM_X - 0.15f,
									CameraHandler.camCurrentXPos 
									+ PlayerHandler.DIST_FROM_CAM_X + 0.15f);
			angleRand = UnityEngine.Random.Range(0, 360);
			
			// World Y here is 0 instead of resetYOffset, but the localPosition write below still
			// sets local Y to 0.25.
			fire04Transform.position = new Vector3(tempXOffset, 0, fwZ);
			
			fire04Transform.localPosition 
				= new Vector3(fire04Transform.localPosition.x, resetYOffset, 
					fire04Transform.localPosition.z);
			
			fire04Transform.localEulerAngles 
				= new Vector3(0, 0, angleRand);
				
			fire04Renderer.material.SetColor("_TintColor", tintColor04);
			fire04Renderer.enabled = true;
		}
		
		// X and Y grow 15 per second; from scale 1, reaching 4 takes about 0.2 s (3 / 15).
		if(fire01State == SCALE_UP) {
			fire01Transform.localScale += new Vector3(deltaTime * 15, 
													deltaTime * 15, 0);
			
			if(fire01Transform.localScale.x >= 4) fire01State = SCALE_DW;
		}
		else if(fire01State == SCALE_DW) { 
			fire01Transform.localScale -= new Vector3(deltaTime * 1, 
													deltaTime * 1, 0);
			
			tintColor01.a -= deltaTime * 2;
			fire01Renderer.material.SetColor("_TintColor", tintColor01);
			
			// Restores alpha 1 and scale 1 so the next SCALE_UP starts from the same point, and
			// hides the sprite until its next spawn.
			if(tintColor01.a <= 0) {
				fire01State = VANISHED;
				tintColor01.a = 1;
				fire01Transform.localScale = new Vector3(1, 1, 1);
				fire01Renderer.enabled = false;
			}
		}
		
		// Sprites 2 to 4 repeat sprite 1's cycle with their own state, tint and renderer.
		if(fire02State == SCALE_UP) {
			fire02Transform.localScale += new Vector3(deltaTime * 15, 
													deltaTime * 15, 0);
			
			if(fire02Transform.localScale.x >= 4) fire02State = SCALE_DW;
		}
		else if(fire02State == SCALE_DW) { 
			fire02Transform.localScale -= new Vector3(deltaTime * 1, 
													deltaTime * 1, 0);
			
			tintColor02.a -= deltaTime * 2;
			fire02Renderer.material.SetColor("_TintColor", tintColor02);
			
			if(tintColor02.a <= 0) {
				fire02State = VANISHED;
				tintColor02.a = 1;
				fire02Transform.localScale = new Vector3(1, 1, 1);
				fire02Renderer.enabled = false;
			}
		}
		
		if(fire03State == SCALE_UP) {
			fire03Transform.localScale += new Vector3(deltaTime * 15, 
													deltaTime * 15, 0);
			
			if(fire03Transform.localScale.x >= 4) fire03State = SCALE_DW;
		}
		else if(fire03State == SCALE_DW) { 
			fire03Transform.localScale -= new Vector3(deltaTime * 1, 
													deltaTime * 1, 0);
			
			tintColor03.a -= deltaTime * 2;
			fire03Renderer.material.SetColor("_TintColor", tintColor03);
			
			if(tintColor03.a <= 0) {
				fire03State = VANISHED;
				tintColor03.a = 1;
				fire03Transform.localScale = new Vector3(1, 1, 1);
				fire03Renderer.enabled = false;
			}
		}
		
		if(fire04State == SCALE_UP) {
			fire04Transform.localScale += new Vector3(deltaTime * 15, 
													deltaTime * 15, 0);
			
			if(fire04Transform.localScale.x >= 4) fire04State = SCALE_DW;
		}
		else if(fire04State == SCALE_DW) { 
			fire04Transform.localScale -= new Vector3(deltaTime * 1, 
													deltaTime * 1, 0);
			
			tintColor04.a -= deltaTime * 2;
			fire04Renderer.material.SetColor("_TintColor", tintColor04);
			
			if(tintColor04.a <= 0) {
				fire04State = VANISHED;
				tintColor04.a = 1;
				fire04Transform.localScale = new Vector3(1, 1, 1);
				fire04Renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Reverses Init: deactivates the objects and clears the material textures.
	/// </summary>
	public void Clear () {
		
		gameObject.active = false;
		fire01Transform.gameObject.active = false;
		fire02Transform.gameObject.active = false;
		fire03Transform.gameObject.active = false;
		fire04Transform.gameObject.active = false;
		
		UnloadAssets();
	}
	
	public void Main () {}
}
