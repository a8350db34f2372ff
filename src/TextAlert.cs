/*
 * Places an alert text and its aura at a horizontal shift from the camera when first seen, then
 * keeps them moving with the camera. Awake computes the shift from the ratio of the LoopHandler
 * width to its height, compared with the device aspect ratio, using one base offset for each known
 * ratio. OnBecameVisible places both objects once, at camera X + xShift and camera Z + 0.5. Update
 * then advances their X by the camera speed and pins their Z to camera Z + 0.5.
 */
using UnityEngine;
using System;

[Serializable]
public class TextAlert : MonoBehaviour {
	
	private float xShift;
	private bool isVisible = false;
	
	public Transform textAlertTransform, textAuraTransform;
	
	public TextAlert () {}
	
	public void Awake () {
		AdjustToCurrentScreen();
	}
	
	/// <summary>
	/// For 3:2 and 4:3 a factor below 1 is ignored, so the shift never shrinks: a factor of 1.2
	/// gives 0.37 × 1.2 = 0.444, while 0.9 gives 0.37. The other ratios scale either way, and an
	/// unmatched ratio leaves xShift at 0.
	/// </summary>
	public void AdjustToCurrentScreen () {
		
		float fixAspectRatio = 1;
		float scaleRate = LoopHandler.xWidth / LoopHandler.yHeight;
		float scaleFactor = scaleRate / LoopHandler.deviceScreenAR;
		
		if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2) {
			if(0.37f * scaleFactor < 0.37f) fixAspectRatio = 1;
			else fixAspectRatio = scaleFactor;
			
			xShift = 0.37f * fixAspectRatio;
		}
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3) {
			if(0.325f * scaleFactor < 0.325f) fixAspectRatio = 1;
			else fixAspectRatio = scaleFactor;
			
			xShift = 0.325f * fixAspectRatio;
		}
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
			xShift = 0.42f * scaleFactor;
		
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
			xShift = 0.43f * scaleFactor;
			
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
			xShift = 0.4575f * scaleFactor;
			
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
			xShift = 0.4f * scaleFactor;
	}
	
	public void Update () {
		
		if(LoopHandler.gameInPause) return;
					
		float deltaTime = Time.deltaTime; 
		// Same 1/16 s cap as the other per-frame handlers.
		if (deltaTime > 0.0625f) deltaTime = 0.0625f;
		
		// Keep up with the Camera
		textAlertTransform.position = new Vector3(
			textAlertTransform.position.x + (deltaTime * CameraHandler.camSpeed),
			textAlertTransform.position.y, textAlertTransform.position.z);
			
		textAuraTransform.position = new Vector3(
		textAuraTransform.position.x + (deltaTime * CameraHandler.camSpeed),
		textAuraTransform.position.y, textAuraTransform.position.z);
		
		// Change position on Z axis
		textAlertTransform.position
			= new Vector3(textAlertTransform.position.x, textAlertTransform.position.y,
			CameraHandler.camCurrentZPos + 0.5f);
			
		textAuraTransform.position
			= new Vector3(textAuraTransform.position.x, textAuraTransform.position.y, 
			CameraHandler.camCurrentZPos + 0.5f);
	}
	
	public void OnBecameVisible () {
						
		// Placement happens only on the first visibility; later becoming visible again does not
		// re-align the texts to the camera.
		if(!isVisible) {
			enabled = true;
			isVisible = true;
			
			textAlertTransform.position
				= new Vector3(CameraHandler.camCurrentXPos + xShift,
				textAlertTransform.position.y, textAlertTransform.position.z);
			
			textAuraTransform.position
				= new Vector3(CameraHandler.camCurrentXPos + xShift,
				textAuraTransform.position.y, textAuraTransform.position.z);
			
			textAlertTransform.position
				= new Vector3(textAlertTransform.position.x, textAlertTransform.position.y,
				CameraHandler.camCurrentZPos + 0.5f);
			
			textAuraTransform.position
				= new Vector3(textAuraTransform.position.x, 
				textAuraTransform.position.y, CameraHandler.camCurrentZPos + 0.5f);
		}
	}
	
	public void Main () {}
}
