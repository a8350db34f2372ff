using UnityEngine;
using System;

[System.Serializable]
public class FingerHandler : MonoBehaviour {
	/// <summary>
	/// IDLE is never assigned, so its value is 0.
	/// </summary>
	[NonSerialized]
	public static int IDLE;
	[NonSerialized]
	public static int START_SLICE = 1;
	[NonSerialized]
	public static int SLICING = 2;
	[NonSerialized]
	public static int END_SLICE = 3;
	[NonSerialized]
	public static Vector3 DEFAULT_SLICER_POS = new Vector3(0.0f, 10.0f, 0.0f);
	[NonSerialized]
	public static float LAST_FRAME_POS_TTL = 0.02f;
	[NonSerialized]
	public static float MIN_SLICE_LENGHT = 0.01f;
	[NonSerialized]
	public static int slicerState = IDLE;
	[NonSerialized]
	public static Vector3 startSlicePosOnScreen = DEFAULT_SLICER_POS;
	[NonSerialized]
	public static Vector3 lastFramePosOnScreen = DEFAULT_SLICER_POS;
	[NonSerialized]
	public static int currentFingerID = -1;
	[NonSerialized]
	public static bool isSlicerEnabled;
	[NonSerialized]
	public static float lastFramePosTimer;

	public SwordEffect swordEffectScript;

	private Camera mainCamera;
	private Transform cameraTransform;
	private Transform slicerTransform;
	private SphereCollider slicerCollider;

	public FingerHandler() {
	}

	public void Awake() {
		mainCamera = Camera.main;
		cameraTransform = mainCamera.transform;

		slicerTransform = transform;
		slicerCollider = (SphereCollider)collider;
	}
	
	public void Start() {
		slicerCollider.enabled = false;
		slicerTransform.position = DEFAULT_SLICER_POS;
	}

	public void Update() {
		Vector3 screenToWorldPoint = new Vector3();

		// END_SLICE lasts a single frame, so the raycast pass below still sees it before the state
		// returns to IDLE.
		if(slicerState == END_SLICE) {
			slicerState = IDLE;
			currentFingerID = -1;
			slicerTransform.position = DEFAULT_SLICER_POS;
			System.GC.Collect();
		}
		else if(slicerState == IDLE) {
			// Switching off takes two IDLE frames: first the enabled flag, then the collider.
			if(isSlicerEnabled)
				isSlicerEnabled = false;
			else if(slicerCollider.enabled)
				slicerCollider.enabled = false;
		}

		// ignore slices on menus, powerup on and game not live
		if(
			LoopHandler.loopMainState != LoopHandler.MAIN_STATE && 
			LoopHandler.loopMainState != LoopHandler.CREDITS_STATE && 
			LoopHandler.loopMainState != LoopHandler.INGAME_STATE ||

			LoopHandler.loopMainState == LoopHandler.INGAME_STATE && 
			(
				PlayerHandler.playerState != PlayerHandler.LIVE ||
				PlayerHandler.swordCharge <= PlayerHandler.MIN_SWORD_CHARGE ||
				
				(
					PlayerHandler.shurikenModeOn &&
					PlayerHandler.swordCharge < PlayerHandler.MAX_SHURIKEN_MODE_ON
				) ||
				PlayerHandler.tigerModeOn ||
				StageHandler.needStageTransition || // on change stage player may move automatically
				LoopHandler.gameInPause
			)
		) {
			// Blocked input ends a slice that is in progress, but it does not start or move one.
			if(slicerState != END_SLICE && slicerState != IDLE) {
				slicerState = END_SLICE;
			}
		}
		else {
			// The timer runs up to LAST_FRAME_POS_TTL (0.02 s), then keeps the remainder, so
			// sampling stays near 50 Hz whatever the frame rate.
			lastFramePosTimer = lastFramePosTimer + Time.deltaTime;

			// play slice only when we have sword powerup
			if(!PlayerHandler.shurikenModeOn) {
				if(slicerState == START_SLICE || slicerState == SLICING || slicerState == END_SLICE) {
					// update lastframePos while when let the slice start geneate some swoosh fx
					if(lastFramePosTimer >= LAST_FRAME_POS_TTL) {

						// The segment goes from the last sampled point to the current slicer
						// position, so each sample window is checked once.
						Vector3 dirSlice = slicerTransform.position - lastFramePosOnScreen;
						float lenSlice = dirSlice.magnitude;

						// Layer mask: only these stage layers can be cut by the swipe.
						int sliceLayerMask = 
							(1 << StageHandler.SLICE_ELEMENTS) 
							|
							(1 << StageHandler.SLICE_PHYSICS_ELEMENTS) 
							|
							(1 << StageHandler.SLICE_ENEMIES_T) 
							|
							(1 << StageHandler.SLICE_ENEMIES_A) 
							|
							(1 << StageHandler.GHOST_TILES);

						dirSlice.Normalize();
						
						// Segments shorter than MIN_SLICE_LENGHT cast no ray; a zero length would
						// also give an empty direction.
						if(lenSlice < MIN_SLICE_LENGHT) {
						}
						else {
							RaycastHit[] hitEls = Physics.RaycastAll(lastFramePosOnScreen, dirSlice, lenSlice, sliceLayerMask);
							SliceHandler hitScript = null;
							
							for(int i = 0; i < hitEls.Length; i++) {
								hitScript = hitEls[i].collider.GetComponent(typeof(SliceHandler)) as SliceHandler;
								
								if(hitScript != null)
									hitScript.SliceObject(dirSlice);
							}

							// hits first tile on every new pano if slices forward on start point
							if(startSlicePosOnScreen.z == StageHandler.STAGE_Z_POS) {
								RaycastHit hitInfo = new RaycastHit();
								Vector3 linecastStart = startSlicePosOnScreen;
								
								// A one-unit line toward the camera in z hits the tile right under
								// the touch point, which the sideways ray may miss.
								linecastStart.z = linecastStart.z - 1;

								// On a hit, z is set to -1 so this check fails from then on; it
								// only comes back when a new slice start resets the start point.
								if(Physics.Linecast(linecastStart, startSlicePosOnScreen, out hitInfo, sliceLayerMask)) {
									hitScript = hitInfo.collider.GetComponent(typeof(SliceHandler)) as SliceHandler;

									if(hitScript != null)
										hitScript.SliceObject(dirSlice);
										
									// only slice once per start slicing position
									startSlicePosOnScreen.z = -1;
								}
							}
						}
						
						// generate slice fx
						if(lenSlice >= MIN_SLICE_LENGHT*6)
							AudioManager.PlaySoundFX(AudioManager.SWORD_SWOSH);
					}
				}
			}
			
			if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS || 
				LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID) {
				Touch[] touches = Input.touches;
	
				for(int i = 0; i < touches.Length; i++) {
					// user selects which finger he wants to use to swing the sword effect, called primary touch
					if(currentFingerID == -1) {
						// The first finger that begins or moves becomes the slicing finger until
						// it is released.
						if(touches[i].phase == TouchPhase.Began ||
							touches[i].phase == TouchPhase.Moved) {
							currentFingerID = touches[i].fingerId;
						}
					}
	
					// cannot slice if we're touching the pause button
					if(currentFingerID != -1 && 
						currentFingerID != LoopHandler.currentFingerID && 
						currentFingerID == touches[i].fingerId) {
						screenToWorldPoint = new Vector3(
							touches[i].position.x, 
							touches[i].position.y, 
							mainCamera.nearClipPlane);
	
						screenToWorldPoint = mainCamera.ScreenToWorldPoint(screenToWorldPoint);
						
						// solve camera movement efect on sword slicing
						screenToWorldPoint.x = (screenToWorldPoint.x - cameraTransform.position.x) * 
							-CameraHandler.CAM_Z_POS + cameraTransform.position.x;

						screenToWorldPoint.y = (screenToWorldPoint.y - cameraTransform.position.y) * 
							-CameraHandler.CAM_Z_POS + cameraTransform.position.y;
	
						// The slicer is moved onto the stage plane, which the start-tile check
						// above depends on.
						screenToWorldPoint.z = StageHandler.STAGE_Z_POS;
	
						if(touches[i].phase == TouchPhase.Began) {
							if(!isSlicerEnabled) {
								slicerState = START_SLICE;
								startSlicePosOnScreen = screenToWorldPoint;
								lastFramePosOnScreen = startSlicePosOnScreen;
								slicerTransform.position = startSlicePosOnScreen;
								
								slicerCollider.enabled = true;
								isSlicerEnabled = true;
	
								// The coroutine is started on the SwordEffect object, so it runs
								// under that object's lifetime.
								swordEffectScript.StartCoroutine(swordEffectScript.StartSliceEffect());

								AudioManager.PlaySoundFX(AudioManager.SWORD_SLICE);
							}
						}
						else if(touches[i].phase == TouchPhase.Moved) {
							// if we started a new swing after ended a previous one
							if(!isSlicerEnabled) {
								slicerState = START_SLICE;
								startSlicePosOnScreen = screenToWorldPoint;
								lastFramePosOnScreen = startSlicePosOnScreen;
								slicerTransform.position = startSlicePosOnScreen;
	
								slicerCollider.enabled = true;
								isSlicerEnabled = true;
	
								swordEffectScript.StartCoroutine(swordEffectScript.StartSliceEffect());

								AudioManager.PlaySoundFX(AudioManager.SWORD_SLICE);
							}
							// if we may continue our swing
							else {
								slicerState = SLICING;
								
								// last slicing frame always has one less frame ahead
								// caused by effects in position between framerates, so update
								// only one in LAST_FRAME_POS_TTL
								if(lastFramePosTimer >= LAST_FRAME_POS_TTL)
									lastFramePosOnScreen = slicerTransform.position;
									
								slicerTransform.position = screenToWorldPoint;
							}
						}
						else if(touches[i].phase == TouchPhase.Ended || touches[i].phase == TouchPhase.Canceled) {		
							if(isSlicerEnabled) {
								slicerState = END_SLICE;

								// last slicing frame always has one less frame ahead
								// caused by effects in position between framerates, so update
								// only one in LAST_FRAME_POS_TTL
								if(lastFramePosTimer >= LAST_FRAME_POS_TTL)
									lastFramePosOnScreen = slicerTransform.position;

								slicerTransform.position = screenToWorldPoint;
							}
						}
					}
					else if(currentFingerID == LoopHandler.currentFingerID) {
						currentFingerID = -1;
					}
				}
			}
			else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_DESKTOP) {
				screenToWorldPoint = new Vector3(	
					Input.mousePosition.x, 
					Input.mousePosition.y, 
					mainCamera.nearClipPlane);

				screenToWorldPoint = mainCamera.ScreenToWorldPoint(screenToWorldPoint);
				
				// solve camera movement efect on sword slicing
				screenToWorldPoint.x = (screenToWorldPoint.x - cameraTransform.position.x) * 
					-CameraHandler.CAM_Z_POS + cameraTransform.position.x;

				screenToWorldPoint.y = (screenToWorldPoint.y - cameraTransform.position.y) * 
					-CameraHandler.CAM_Z_POS + cameraTransform.position.y;

				screenToWorldPoint.z = StageHandler.STAGE_Z_POS;

				if(Input.GetMouseButtonDown(0)) {
					if(!isSlicerEnabled) {
						slicerState = START_SLICE;
						startSlicePosOnScreen = screenToWorldPoint;
						lastFramePosOnScreen = startSlicePosOnScreen;
						slicerTransform.position = startSlicePosOnScreen;
						
						slicerCollider.enabled = true;
						isSlicerEnabled = true;
						
						swordEffectScript.StartCoroutine(swordEffectScript.StartSliceEffect());

						AudioManager.PlaySoundFX(AudioManager.SWORD_SLICE);
					}
				}
				
				// GetMouseButton is also true on the press frame, but isSlicerEnabled is set by
				// then, so the first frame goes to the SLICING branch.
				if(Input.GetMouseButton(0)) {
					// if we started a new swing after ended a previous one
					if(!isSlicerEnabled) {
						slicerState = START_SLICE;
						startSlicePosOnScreen = screenToWorldPoint;
						lastFramePosOnScreen = startSlicePosOnScreen;
						slicerTransform.position = startSlicePosOnScreen;

						slicerCollider.enabled = true;
						isSlicerEnabled = true;

						swordEffectScript.StartCoroutine(swordEffectScript.StartSliceEffect());

						AudioManager.PlaySoundFX(AudioManager.SWORD_SLICE);
					}
					// if we may continue our swing
					else {
						slicerState = SLICING;
						
						// last slicing frame always has one less frame ahead
						// caused by effects in position between framerates, so update
						// only one in LAST_FRAME_POS_TTL
						if(lastFramePosTimer >= LAST_FRAME_POS_TTL)
							lastFramePosOnScreen = slicerTransform.position;
							
						slicerTransform.position = screenToWorldPoint;
					}
				}
	
				if(Input.GetMouseButtonUp(0)) {		
					if(isSlicerEnabled) {
						slicerState = END_SLICE;

						// last slicing frame always has one less frame ahead
						// caused by effects in position between framerates, so update
						// only one in LAST_FRAME_POS_TTL
						if(lastFramePosTimer >= LAST_FRAME_POS_TTL)
							lastFramePosOnScreen = slicerTransform.position;

						slicerTransform.position = screenToWorldPoint;
					}
				}
			}

			// Subtracting keeps the leftover time instead of zeroing it, so the sampling rate does
			// not drift.
			if(lastFramePosTimer >= LAST_FRAME_POS_TTL)
				lastFramePosTimer -= LAST_FRAME_POS_TTL;
		}
	}
}
