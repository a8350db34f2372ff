/*
 * Plays a short elastic stretch of the object's scale and then fades its material alpha out,
 * destroying the object once it is invisible. Start records the resting scale that the bounce adds
 * to and restores.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SliceEffect : MonoBehaviour {
	[NonSerialized]
	public static int FADE_IN;
	[NonSerialized]
	public static int FADE_OUT = 1;

	private int state;

	[NonSerialized]
	public static float MAX_SCALE = 12.0f;

	[NonSerialized]
	public static int BOUNCE = 1;
	[NonSerialized]
	public static float P1_BOUNCE = Mathf.PI*BOUNCE;
	[NonSerialized]
	public static float P2_BOUNCE = Mathf.PI*1.5f;
	
	private float t;

	private Vector3 tmpVec;
	private Vector3 defaultScale;

	private Transform objectTransform;
	private Renderer objectRenderer;

	public SliceEffect() {
		state = FADE_IN;
		tmpVec = new Vector3(0, 0, 0);
		defaultScale = new Vector3(0, 0, 0);
	}

	public void Awake() {
		objectTransform = transform;
		objectRenderer = renderer;
	}

	public void Start() {
		defaultScale = objectTransform.localScale;
	}

	public void Update() {
		if(LoopHandler.gameInPause)
			return;
		
		float deltaTime = Time.deltaTime;

		if(deltaTime < 0.0625f) {
		}
		else {
			deltaTime = 0.0625f;
		}
		
		if(state == FADE_IN)
			Bounce(deltaTime);
		else if(state == FADE_OUT) {
			// Alpha drops by 6 per second, so a fully opaque effect fades in about 0.17 s.
			float newAlpha = objectRenderer.material.color.a - (deltaTime * 6);
			Color tmpColor = objectRenderer.material.color;
			tmpColor.a = newAlpha;
			objectRenderer.material.color = tmpColor;
			
			if(objectRenderer.material.color.a <= 0)
				Destroy(this.gameObject);
		}
	}

	private void Bounce(float dt) {
		// bounced animation, parabole 
		t = t + dt * 4;

		if(t < 1) {
			// parabole pos
			float p = P1_BOUNCE*t;
			float pe = P2_BOUNCE;
			// Adding 1.5π turns the cosine into sin(πt), so s equals |sin(πt)|·12·(1−t). For
			// example, at t = 0.5 this gives 6 extra on y and 0.75 on x.
			float s = Mathf.Cos(p + pe)*(MAX_SCALE*(1-t));
			if(s < 0)
				s = s*(-1);
			
			// bounce effect on y scalling
			float yScale = s;
			float xScale = yScale*0.125f;
			yScale = yScale + defaultScale.y;
			xScale = xScale + defaultScale.x;


			tmpVec.x = xScale;
			tmpVec.y = yScale;
			tmpVec.z = defaultScale.z;
			
			objectTransform.localScale = tmpVec;
		}
		else {
			// Resets t and restores the recorded scale before the fade starts.
			t = 0;
			
			tmpVec.x = defaultScale.x;
			tmpVec.y = defaultScale.y;
			tmpVec.z = defaultScale.z;
			objectTransform.localScale = tmpVec;

			state = FADE_OUT;
		}
	}
}
