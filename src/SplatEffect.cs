/*
 * Spawns a splat at a random spin about z, then grows it quickly, shrinks and fades it, and
 * destroys it once its alpha reaches zero.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SplatEffect : MonoBehaviour {
	[NonSerialized]
	public static int SCALE_UP;
	[NonSerialized]
	public static int SCALE_DW = 1;

	private int effectState;
	private Transform effectTransform;
	private Renderer effectRenderer;

	public SplatEffect() {
		effectState = SCALE_UP;
	}

	public void Awake() {
		effectTransform = transform;
		effectRenderer = renderer;
		
		float randForeshortening = UnityEngine.Random.Range(0, 360);
		effectTransform.localEulerAngles = new Vector3(0, 180, randForeshortening);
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
		
		if(effectState == SCALE_UP) {
			// Grows x and y by 50 per second until x reaches 7.5.
			effectTransform.localScale = effectTransform.localScale + new Vector3(deltaTime * 50, deltaTime * 50, 0);
			
			if(effectTransform.localScale.x >= 7.5f)
				effectState = SCALE_DW;
		}
		else if(effectState == SCALE_DW) {
			effectTransform.localScale = effectTransform.localScale - new Vector3(deltaTime, deltaTime, 0);
			
			// The fade amount per frame is dt²·2 + dt. For example, a capped frame of dt = 0.0625
			// removes about 0.07 alpha.
			float newAlpha = effectRenderer.material.color.a - (deltaTime * deltaTime * 2 + deltaTime);
			Color tmpColor = effectRenderer.material.color;
			tmpColor.a = newAlpha;
			effectRenderer.material.color = tmpColor;
			
			if(effectRenderer.material.color.a <= 0)
				Destroy(this.gameObject);
		}
	}
}
