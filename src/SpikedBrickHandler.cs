using UnityEngine;
using System.Collections;

/// <summary>
/// Spinning spiked brick that hurts the player on touch; the update cycle only runs again once the
/// brick comes into view.
/// </summary>
[System.Serializable]
public class SpikedBrickHandler : MonoBehaviour
{
	// instance variables
	private float angleRot;
	/// <summary>
	/// needDestroy is never set to true here, so the red fade branch only runs if something sets
	/// it.
	/// </summary>
	private bool needDestroy = false, isVisible = false;
	
	// publicly exposed objects
	public MeshFilter objectMeshFilter;
	public Transform damageEffectPrefab;

	// caching variables
	private Mesh objectMesh;
	private Transform objectTransform;
	private Renderer objectRenderer; 
	private SphereCollider objectCollider;

	// This script holds handlers for spiked bricks
	// these only rotate across itself and damage the player
	
	// cache internals
	public void Awake () {
		// cache our mesh filter and change the UVs
		objectMesh = objectMeshFilter.mesh;
		objectTransform = transform;
		objectRenderer = renderer;
		// The direct cast needs a SphereCollider on this object, or Awake throws an invalid cast.
		objectCollider = (SphereCollider)collider;

		// set the UV for this brick
		objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_12;
    }
	
	// handles the spin and the fade out of the brick
	public void Update () {
		// early return when the game is paused
		if(LoopHandler.gameInPause)
			return;
		
		// get the delta time for the frame
		float deltaTime = Time.deltaTime;
		// Clamp the step to 1/16 s so a long frame cannot make the spin or fade jump too far.
		if(deltaTime >= 0.0625f)
			deltaTime = 0.0625f;
		
		// test if the object is free or disabled
		if(!needDestroy)
		{
			// update the spin angle
			angleRot -= deltaTime * 0.5f;
			// angleRot keeps falling by half the frame time, so the spin per frame keeps growing.
			// At 0.0625 s, after one second angleRot is -0.5 and the step is -0.5 * 0.0625 * 65,
			// about -2 degrees.
			objectTransform.Rotate(0, 0, (angleRot * deltaTime) * 65);
		}
		// fade out the object when flagged for destroy
		else
		{
			// start tint to red and finish it to invisible
			if(objectRenderer.material.color == Color.white)
				objectRenderer.material.color = new Color(1.0f, 0.15f, 0.0f, 1.0f);
			// alpha decreasing
			objectRenderer.material.color = new Color(objectRenderer.material.color.r, 
								objectRenderer.material.color.g, 
								objectRenderer.material.color.b, 
								objectRenderer.material.color.a - deltaTime * 2);
			
			// deactivate the object
			if(objectRenderer.material.color.a <= 0)
				gameObject.active = false;
		}
	}// update -----------------------------------------------------------

	/**
	 * re activate update cycle
	 */
	public void OnBecameVisible () {
		// flag that it is visible
		if(!isVisible)
		{
			// Update turns back on here when the brick enters view.
			enabled = true;
			objectCollider.enabled = true;
			// isVisible is never cleared, so this wake-up only runs on the first time the brick is
			// seen.
			isVisible = true;
		}
	}// OnBecameVisible ----------------------------------------------------
	
	/**
	 * desactivate the object when is invisible at stage
	 */
	public IEnumerator OnBecameInvisible () {
		// wait for destroy
		yield return new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL);
		
		// veirfy the visible state
		if(objectRenderer.isVisible)
			yield break;
		// Still hidden after the dealloc delay, so switch the whole object off.
		gameObject.active = false;
	}// OnBecameInvisible ----------------------------------------------------
	
	/**
	 * verifies contact with player
	 */
	public void OnTriggerEnter (Collider other) {
		// test when the game is in live state
		if(PlayerHandler.playerState == PlayerHandler.LIVE)
		{
			// test when there wa a contact with player
			if(other.gameObject.layer == StageHandler.PLAYER)
			{
				// test if the player is on tiger mode
				if(!PlayerHandler.tigerModeOn)
				{
					// test if the player is not in damaged state
					if(!PlayerHandler.isPlayerDamaged && !PlayerHandler.isPostTigerMode)
					{
						// decrease life and count damaged state
						PlayerHandler.lifePoints--;
						// Flagging damage stops further hits from draining lives until the player
						// code clears it.
						PlayerHandler.isPlayerDamaged = true;
	
						// play sound effect for this global event
						AudioManager.PlaySoundFX(AudioManager.PLAYER_HIT);
						
						// make the damage sprite effect
						Vector3 particlePos = new Vector3(CameraHandler.camCurrentXPos - (PlayerHandler.DIST_FROM_CAM_X * 0.5f), 
														  PlayerHandler.playerCurrentYPos,
														  StageHandler.STAGE_Z_POS);
						// The effect spawns near the player's screen spot, half the camera gap
						// behind the camera x, not at the brick.
						Transform newParticle = (Transform)Object.Instantiate(damageEffectPrefab, particlePos, damageEffectPrefab.rotation);
						// Parent it to the brick's grandparent so it is not switched off with the
						// brick; this needs the brick to sit two levels deep.
						newParticle.parent = objectTransform.parent.parent;
					}
				}
				// when tiger mode, affects the shield recharge
				else if(!PlayerHandler.isPlayerDamaged)
				{
					// mark the damage for tiger mode count down
					PlayerHandler.isPlayerDamaged = true;
					
					// decrease a lot the tiger shield charge
					PlayerHandler.tigerCharge -= PlayerHandler.TIGER_EAT_RECHARGE * 4;
					// Cost is four times the tiger recharge. A negative charge is reset to the
					// sword minimum.
					if(PlayerHandler.tigerCharge < 0)
						PlayerHandler.tigerCharge = PlayerHandler.MIN_SWORD_CHARGE;
											
					// play sound effect for this global event
					AudioManager.PlaySoundFX(AudioManager.PLAYER_HIT);
				}
			}
		}
		
	}// OnTriggerEnter -------------------------------------------------------
	
}// class SpikedBrickHandler: MonoBehavior -----------------------------------------
