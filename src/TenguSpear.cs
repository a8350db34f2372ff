/*
 * Moves a spear enemy left along X once it becomes visible, handles hits from shurikens, bombs and
 * the player, and fades it after death. Awake removes the component from a sliced piece (not an
 * integral part, slice count 0) and moves that object to the sliced-enemies layer. OnBecameVisible
 * sets BORN once, and Update then hides the alert texts and moves to LIVE. A kill sets DEAD,
 * destroys the collider and adds score, after which Update fades the color and deactivates the
 * object. OnBecameInvisible deactivates the spear and aura if the spear is still off-screen after
 * a delay.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class TenguSpear : MonoBehaviour {

	/// <summary>
	/// While sliceTimer is non-negative, LIVE counts it up and re-enables the collider once it
	/// reaches this many seconds; -1 marks the count as done.
	/// </summary>
	[NonSerialized]
	public static float SPEAR_COLLIDER_TTL = 0.15f;
	[NonSerialized]
	public static int SPEAR_SCORE = 5;
	[NonSerialized]
	public static float SPEAR_HEIGHT_1 = 0.35f,
		SPEAR_HEIGHT_2 = 0.2f, SPEAR_HEIGHT_3 = 0.05f;
	
	public float spearDefaultSpeed;
	// Enemy state declared locally, to avoid reference
	// exceptions when transition between stages occurs
	private int enemyState;
	private float sliceTimer;
	/// <summary>
	/// Ensures OnBecameVisible starts the BORN state only once.
	/// </summary>
	private bool isVisible = false;
	
	public SliceHandler sliceScript;
	public Transform auraTransform, textAlertTransform, textAuraTransform;
	
  	private Transform objectTransform;
	private Renderer objectRenderer;
	private BoxCollider objectCollider;
	
	public Transform damageEffectPrefab;
	
	public TenguSpear () {
		enemyState = EnemyAerial.NONE;
	}
	
  	public void Awake () {
		// Sliced pieces never get their cached references, since the early return skips caching
		// after destroying this component.
		if(sliceScript != null && !sliceScript.isIntegralPart
			&& sliceScript.sliceCount == 0) {
    		auraTransform.gameObject.active = false;
			if(textAlertTransform != null)
				textAlertTransform.gameObject.active = false;
			if(textAuraTransform != null)
				textAuraTransform.gameObject.active = false;
			
			gameObject.layer = StageHandler.SLICED_ENEMIES;
			enabled = false;
			Destroy(this);
			return;
		}
		
    	objectTransform = transform;
    	objectRenderer = renderer;
    	objectCollider = (BoxCollider) this.collider;
  	}
	
	public void Update () {
		if(LoopHandler.gameInPause) {
			// A stage transition during pause kills the spear and removes its collider once; the
			// DEAD check prevents a second Destroy.
			if(StageHandler.needStageTransition && enemyState != EnemyAerial.DEAD) {
				enemyState = EnemyAerial.DEAD;
				Destroy(objectCollider);	
			}
			
			return;
		}
					
		float deltaTime = Time.deltaTime; 
		if (deltaTime > 0.0625f) deltaTime = 0.0625f;
		
		if(enemyState == EnemyAerial.BORN) {
			if(textAlertTransform != null
					&& textAlertTransform.gameObject.active) {
				textAlertTransform.gameObject.active = false;
				textAuraTransform.gameObject.active = false;
			}
			
			enemyState = EnemyAerial.LIVE;
		}
		else if(enemyState == EnemyAerial.LIVE) {
			if(sliceTimer >= 0) {
				sliceTimer += deltaTime; 
				// Re-enable Collider for shuriken or bomb hits
				if(sliceTimer >= SPEAR_COLLIDER_TTL) {
					sliceTimer = -1;
					objectCollider.enabled = true;
				}
			}
			
			// Spear moves in X-Axis only
			objectTransform.position 
				= new Vector3(objectTransform.position.x
					- deltaTime * spearDefaultSpeed, objectTransform.position.y,
					objectTransform.position.z);
		}
		else if(enemyState == EnemyAerial.DEAD) {
			// Fadeout spear explosion (Color Scale)
			if(objectRenderer.material.color == new Color(1, 1, 1, 1)) 
				objectRenderer.material.color = new Color(1, .15f, 0, 1);					
			
			objectRenderer.material.color
				= new Color(objectRenderer.material.color.r, 
					objectRenderer.material.color.g, objectRenderer.material.color.b,
					objectRenderer.material.color.a - deltaTime * 2);
			
			// Deactivate Spear explosion after Color fadeout is completed
			if(objectRenderer.material.color.a <= 0) gameObject.active = false;	
		}
	}
	
	public void OnBecameVisible () {
						
		if(!isVisible) {
			enabled = true;
			isVisible = true;
			enemyState = EnemyAerial.BORN;
		}
	}
	
	/// <summary>
	/// After the deallocation delay, the spear and aura are deactivated only if the renderer is
	/// still off-screen.
	/// </summary>
	public IEnumerator OnBecameInvisible () {
		
		yield return new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL);
		
		// Avoid fadeout if GO is still visible
		if(objectRenderer.isVisible) yield break;
		
		// Destroy Spear and Aura
   		gameObject.active = false;
		auraTransform.gameObject.active = false;
	}

	public void OnTriggerEnter (Collider other) {
		
		// Hits are ignored unless the player is LIVE.
		if(PlayerHandler.playerState == PlayerHandler.LIVE) { 
			int layerInt = other.gameObject.layer;
			if(layerInt == StageHandler.SHURIKEN) {				
				// A shuriken kills only when tagged "super", and only if slicing has not started
				// on this spear.
				if((sliceScript == null || !sliceScript.isSlicingStarted) && other.CompareTag("super")) {
					enemyState = EnemyAerial.DEAD;
					Destroy(objectCollider);
					AddScore(false);
					ScoreHandler.killsCount++;
				}
			}
			else if (layerInt == StageHandler.BOMB) {
				if(sliceScript == null || !sliceScript.isSlicingStarted) {
					enemyState = EnemyAerial.DEAD;
					Destroy(objectCollider);
					AddScore(false);
					ScoreHandler.killsCount++;
				}
			}
			else if (layerInt == StageHandler.PLAYER) {
				// Outside tiger mode, the player loses one life point, but only when not already
				// flagged as damaged and not in post-tiger mode.
				if(!PlayerHandler.tigerModeOn) {
					if(!PlayerHandler.isPlayerDamaged
						&& !PlayerHandler.isPostTigerMode) {	
							// Avoid many hits in sequence
							PlayerHandler.lifePoints--;
							PlayerHandler.isPlayerDamaged = true;
							AudioManager.PlaySoundFX(AudioManager.PLAYER_HIT);
							
							// Damage Effect
							Vector3 tempVC3 = new Vector3(CameraHandler.camCurrentXPos
									 - (PlayerHandler.DIST_FROM_CAM_X * 0.5f),
									PlayerHandler.playerCurrentYPos, 
									StageHandler.STAGE_Z_POS);
							
							Transform tempPlayerEffect = (Transform) Instantiate(
									damageEffectPrefab, tempVC3, damageEffectPrefab.rotation);
							
							// The effect is parented to the spear's grandparent, so the spear must
							// sit two levels deep in the hierarchy.
							tempPlayerEffect.parent = objectTransform.parent.parent;
					}
				}
				else if(!PlayerHandler.isPlayerDamaged) {
					PlayerHandler.isPlayerDamaged = true;
					// SOME CHARGE PENALTY
					PlayerHandler.tigerCharge-= PlayerHandler.TIGER_EAT_RECHARGE*4;
					if (PlayerHandler.tigerCharge < 0)
						PlayerHandler.tigerCharge = PlayerHandler.MIN_SWORD_CHARGE;
					
					AudioManager.PlaySoundFX(AudioManager.PLAYER_HIT);
				}
			}
		}
	}
	
	/// <summary>
	/// The shuriken and bomb paths set DEAD before calling this, so they get the score but no
	/// SWORD_HIT sound.
	/// </summary>
	public void AddScore (bool doHit) {
		ScoreHandler.ComputeScore(SPEAR_SCORE, doHit);
		auraTransform.gameObject.active = false;
		if(textAlertTransform != null) textAlertTransform.gameObject.active = false;
		if(textAuraTransform != null) textAuraTransform.gameObject.active = false;
		if(enemyState != EnemyAerial.DEAD) AudioManager.PlaySoundFX(AudioManager.SWORD_HIT);
	}
	
	public void Main () {}
}
