/*
 * Scrolls a camera rightward at a level-set speed and eases its height toward the last platform
 * collider it touched, publishing its position through static fields for other handlers. Colliders
 * entering its trigger set the target height and easing rate and raise
 * StageHandler.needNewPlatform; exited ones are scheduled for removal, and the end platform raises
 * LoopHandler's clear state. Clear resets the shared state and pose and disables the component
 * until Init re-enables it.
 */
using UnityEngine;

[System.Serializable]
public class CameraHandler : MonoBehaviour
{
	/// <summary>
	/// Left at 0 by default; camState starts here and Clear returns to it.
	/// </summary>
	[System.NonSerialized]
	public static int IDLE;
	
	[System.NonSerialized]
	public static int UPDATING = 1;
	
	[System.NonSerialized]
	public static Vector3 CAM_DEFAULT_POS = new Vector3(0f,0f,0f);
	[System.NonSerialized]
	public static float CAM_Y_ADJUST_UP = 0.05f;
	[System.NonSerialized]
	public static float CAM_Y_ADJUST_DW = 0.08f;
	
	[System.NonSerialized]
	public static float CAM_DEALLOC_TTL = 5f;
	
	[System.NonSerialized]
	public static int camState = IDLE;
	[System.NonSerialized]
	public static float CAM_Z_POS;
	[System.NonSerialized]
	public static float camSpeed;
	[System.NonSerialized]
	public static float camCurrentXPos;
	[System.NonSerialized]
	public static float camCurrentYPos;
	[System.NonSerialized]
	public static float camCurrentZPos;
	
	/// <summary>
	/// Set on each accepted trigger from the vertical gap; it stays 0 until the first one, so
	/// height does not ease before then.
	/// </summary>
	private float camAdjustSpeed;
	private float camAdjustFactorUp;
	private float camAdjustFactorDw;
	
	/// <summary>
	/// x of the last accepted platform; 0 means none yet, so a platform exactly at x 0 leaves the
	/// next one accepted unconditionally.
	/// </summary>
	private float currentPlatCamBoundXPos = 0;
	private Transform objectTransform;
	
	public void Awake() {	
		objectTransform = transform;
		// The scene's starting depth becomes the resting z that the jump pull-back returns to.
		CAM_Z_POS = objectTransform.position.z;
		CAM_DEFAULT_POS.z = objectTransform.position.z;
	}
	
	public void Start() {
	}
	
	public void Init() {
		enabled = true;
	}
	
	public void Update() {
		
		if (LoopHandler.gameInPause) { return; }
		
		var dTime = Time.deltaTime;
		// Caps the step at 1/16 s so a long frame moves the camera no further than a 16 fps frame
		// would.
		if(dTime >= 0.0625f) dTime = 0.0625f;
		
		
		// Re-syncs only when the target speed changes; tiger mode multiplies speed and both easing
		// factors by 1.65, so a level speed of 10 becomes 16.5.
		if(camSpeed != LevelConfigurator.CAM_X_SPEED && !PlayerHandler.tigerModeOn) {
			camSpeed = LevelConfigurator.CAM_X_SPEED;
			camAdjustFactorUp = CAM_Y_ADJUST_UP;
			camAdjustFactorDw = CAM_Y_ADJUST_DW;
		}
		else if(camSpeed != LevelConfigurator.CAM_X_SPEED*1.65f && PlayerHandler.tigerModeOn) {
			camSpeed = LevelConfigurator.CAM_X_SPEED*1.65f;
			camAdjustFactorUp = CAM_Y_ADJUST_UP*1.65f;
			camAdjustFactorDw = CAM_Y_ADJUST_DW*1.65f;
		}
		
		// The first frame after IDLE only switches state, and the camera freezes while the player
		// is DEAD or ZOMBIE.
		if(camState == IDLE) { camState = UPDATING; }
		else if( camState == UPDATING && PlayerHandler.playerState != PlayerHandler.DEAD && PlayerHandler.playerState != PlayerHandler.ZOMBIE) {
			//X Axis Update
			var factor = objectTransform.position.x + dTime*camSpeed;
			objectTransform.position = new Vector3(factor, objectTransform.position.y, objectTransform.position.z);
			
			//Y Axis Update
			if(PlayerHandler.playerCurrentYPos > CAM_DEFAULT_POS.y && PlayerHandler.jumpState == PlayerHandler.JUMP_UP && PlayerHandler.jumpCount >= 2) {
				factor = objectTransform.position.z - dTime * PlayerHandler.FALL_FACTOR * PlayerHandler.acceleration;
				objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, factor);
			} else if(objectTransform.position.z < CAM_DEFAULT_POS.z) {
				factor = objectTransform.position.z + dTime * PlayerHandler.FALL_FACTOR * PlayerHandler.acceleration;
				objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, factor);
			} else if(objectTransform.position.z != CAM_DEFAULT_POS.z) {
				factor = CAM_DEFAULT_POS.z;
				objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, factor);
			} else if(objectTransform.position.y < CAM_DEFAULT_POS.y) {
				// Clamped at the target so the camera never overshoots it.
				factor = objectTransform.position.y + dTime*camAdjustFactorUp*camAdjustSpeed;
				objectTransform.position = new Vector3(objectTransform.position.x, factor, objectTransform.position.z);
				if(objectTransform.position.y > CAM_DEFAULT_POS.y) {
				  	factor = CAM_DEFAULT_POS.y;
					objectTransform.position = new Vector3(objectTransform.position.x, factor, objectTransform.position.z);
				 }
			}	else if(objectTransform.position.y > CAM_DEFAULT_POS.y) {
				factor = objectTransform.position.y - dTime*camAdjustFactorDw*camAdjustSpeed; 
				objectTransform.position = new Vector3(objectTransform.position.x, factor, objectTransform.position.z);
				if(objectTransform.position.y < CAM_DEFAULT_POS.y) {
					factor = CAM_DEFAULT_POS.y;
					objectTransform.position = new Vector3(objectTransform.position.x, factor, objectTransform.position.z);
				}
			}
			camCurrentXPos = objectTransform.position.x;
			camCurrentYPos = objectTransform.position.y;
			camCurrentZPos = objectTransform.position.z;
		}
	}
	
	/// <summary>
	/// camAdjustSpeed is left as it is.
	/// </summary>
	public void Clear() {
		enabled = false;
		CAM_DEFAULT_POS.y = 0;
		camState = IDLE;
		camSpeed = 0;
		camAdjustFactorUp = 0;
		camAdjustFactorDw = 0;
		camCurrentXPos = CAM_DEFAULT_POS.x;
		camCurrentYPos = CAM_DEFAULT_POS.y;
		camCurrentZPos = CAM_DEFAULT_POS.z;
		currentPlatCamBoundXPos = 0;
		objectTransform.position = CAM_DEFAULT_POS;
	}
	
	public void OnTriggerEnter(Collider other) {
		Transform newPlat = other.transform;
		// Only a platform further right than the last accepted one changes the target.
		if(currentPlatCamBoundXPos != 0) {
			if(currentPlatCamBoundXPos < newPlat.position.x){ currentPlatCamBoundXPos = newPlat.position.x;}
			else { return; }
		} else { currentPlatCamBoundXPos = newPlat.position.x; }				
		CAM_DEFAULT_POS.y = newPlat.position.y;
		// The rate scales with the gap, so travel time is fixed: 0.05 times gap times 8 covers any
		// gap in 2.5 s upward, and 0.08 gives about 1.56 s downward, outside tiger mode.
		camAdjustSpeed = Mathf.Abs(objectTransform.position.y - CAM_DEFAULT_POS.y)*8;
		
		StageHandler.needNewPlatform = true;
	}
	
	public void OnTriggerExit(Collider other) {
		// The clear state is raised only when StageHandler has marked an end platform and the
		// exited collider has the end_platform tag.
		if(StageHandler.endPlatform && other.CompareTag("end_platform")) LoopHandler.needGameClearState = true;
		
		// Destroys the exited Collider component, not its GameObject, after CAM_DEALLOC_TTL
		// seconds.
		Destroy(other, CAM_DEALLOC_TTL);
	}
}
