/*
 * Flies along +x at SHURIKEN_SPEED units per second while spinning, and destroys itself when it
 * leaves every camera's view or touches any trigger, playing a louder hit sound for the "super"
 * tag.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShurikenHandler : MonoBehaviour {
	[NonSerialized]
	public static float SHURIKEN_SPEED = 1.0f;

	private float angleRot;
	private bool isVisible;
	public Renderer auraRenderer;
	private Transform objectTransform;
	private Renderer objectRenderer;

	public void Awake() {
		objectTransform = transform;
		objectRenderer = renderer;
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

		Vector3 newPosition = objectTransform.position;
		newPosition.x = objectTransform.position.x + deltaTime * SHURIKEN_SPEED;
		objectTransform.position = newPosition;
		// angleRot grows by 10 per second and each frame rotates by angleRot times deltaTime times
		// 50, so the spin speeds up the longer the shuriken flies.
		angleRot += deltaTime * 10;
		objectTransform.Rotate(0, 0, angleRot * deltaTime * 50);
	}

	public void OnBecameVisible() {
		// The aura is switched on only the first time the shuriken becomes visible.
		if(!isVisible) {
			isVisible = true;

			if(this.CompareTag("super"))
				auraRenderer.enabled = true;
		}
	}

	public void OnBecameInvisible() {
		Destroy(this.gameObject);
	}

	public void OnTriggerEnter(Collider other) {
		if(this.CompareTag("super")) {
			Destroy(this.gameObject);
			
			AudioManager.PlaySoundFX(AudioManager.SHURIKEN_POW_HIT);
		}
		else {
			Destroy(this.gameObject);
			
			AudioManager.PlaySoundFX(AudioManager.SHURIKEN_HIT);
		}
	}
}
