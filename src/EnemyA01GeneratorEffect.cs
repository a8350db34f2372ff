/*
 * Drives a vortex that grows from half its authored scale to full size while LIVE, then shrinks
 * and fades while ZOMBIE and deactivates its GameObject once fully transparent, spinning about z
 * throughout. EnemyA01Generator waits for LIVE here to start spawning and sets ZOMBIE to end it.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA01GeneratorEffect : MonoBehaviour
{
	[System.NonSerialized]
	public static int NONE = -1;
	
	[System.NonSerialized]
	public static int LIVE;
	
	[System.NonSerialized]
	public static int ZOMBIE = 1;
	
	[System.NonSerialized]
	public static float SCALE_SPEED = 6f;
	[System.NonSerialized]
	public static float VORTEX_MIN_TTL = 1.5f;
	
	public int effectState;
	private float defaultMaxScale;
	private Vector3 scaleVector;
	
	private Transform objectTransform;
	private Renderer objectRenderer;
	private bool isVisible;
	
	public EnemyA01GeneratorEffect() {
		effectState = NONE;
		scaleVector = new Vector3(1 , 1, 1);
	}
		
	public void Awake() {
		objectTransform = transform;
		objectRenderer = renderer;
	}

	public void Start() {
		effectState = LIVE;
		objectRenderer.enabled = true;
		// The authored scale is the ceiling; growing at 6 per second takes an authored 2 from 1 to
		// 2 in about 0.17 s.
		defaultMaxScale = objectTransform.localScale.x;
		scaleVector = new Vector3(defaultMaxScale*0.5f , defaultMaxScale*0.5f , defaultMaxScale*0.5f);
		objectTransform.localScale = scaleVector;
	}
	
	public void Update() {
		if (LoopHandler.gameInPause) { return; }
		
		var dTime = Time.deltaTime;
		if(dTime >= 0.0625f) dTime = 0.0625f;
		
		var factor = 0f;
		
		if(effectState == LIVE) {
			if(scaleVector.x >= defaultMaxScale) { 
				scaleVector.x = scaleVector.y = scaleVector.z = defaultMaxScale;
				objectTransform.localScale = scaleVector;
			} else {
				factor = dTime*SCALE_SPEED;
				scaleVector.x = scaleVector.x + factor;
				scaleVector.y = scaleVector.z = scaleVector.x;
		 		objectTransform.localScale = scaleVector;
			}
		} else if(effectState == ZOMBIE) {
			factor = dTime*SCALE_SPEED;
			scaleVector.x = scaleVector.x - factor;
			scaleVector.y = scaleVector.z = scaleVector.x;
			// Clamped at zero before it is applied, so the vortex never takes a negative (mirrored) scale.
			if(scaleVector.x < 0 ) { scaleVector.x = scaleVector.y = scaleVector.z = 0; }
			objectTransform.localScale = scaleVector;
			
			// Alpha drops by 1 per second, so from full opacity the fade takes about 1 s,
			// outlasting the 0.33 s shrink of an authored 2, and decides when Clear(true)
			// deactivates the object.
			if(objectRenderer.material.color.a > 0) {
				var alpha = objectRenderer.material.color.a - dTime;
				var mColor = objectRenderer.material.color;
				mColor.a = alpha;
				objectRenderer.material.color = mColor;
			} else if (objectRenderer.material.color.a <= 0 ) {
				Clear(true);
			}	
		}
		// Spins 100 degrees per second about local z whenever the game is unpaused.
		objectTransform.localEulerAngles = objectTransform.localEulerAngles + new Vector3(0, 0, dTime*100);
	}
	
	public void Clear(bool total) {
		if (!total) { effectState = ZOMBIE; }
		else { gameObject.active = false; }
	}
	
	public void OnBecameVisible() {
		// Only the first visibility sets LIVE; later ones are ignored.
		if(!isVisible) {
			isVisible = true;
			effectState = LIVE;
		}
	}
}
