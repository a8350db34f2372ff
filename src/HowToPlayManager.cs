/*
 * Drives the in-game how-to-play hints from the shared LoopHandler.howToTextsNeededList, whose
 * entry i pairs with howToTransformList[i]. Start fits the arrow labels to the device's screen
 * aspect ratio, and LoadInGameAssets and UnloadInGameAssets attach and detach a shared background
 * texture. Init shows the first hint whose entry is 1 and remembers its index. Clear hides that
 * hint, marks its entry 2 and saves it to PlayerPrefs, and once no entry is 0 or 1 it turns the
 * feature off and saves that too. Init has to run before Clear for a hint to be dismissed, since
 * Clear only acts on currentHowToID.
 */
using UnityEngine;


[System.Serializable]
public class HowToPlayManager : MonoBehaviour 
{
	/// <summary>
	/// Index of the hint that Init switched on, or -1 while none is shown; Clear acts only on this
	/// index and resets it to -1 afterwards.
	/// </summary>
	public int currentHowToID = -1;
	/// <summary>
	/// Hint objects indexed in step with LoopHandler.howToTextsNeededList, so this array needs an
	/// element for every index Init can pick.
	/// </summary>
	public Transform[] howToTransformList;
	/// <summary>
	/// Arrow labels that Start resizes and places; each one is matched to a hint only by the name
	/// of its parent object.
	/// </summary>
	public TextMesh[] textArrowList;
	/// <summary>
	/// Background renderers that all receive the texture loaded in LoadInGameAssets.
	/// </summary>
	public Renderer[] bgRendererList;

	
	/// <summary>
	/// Runs once: for each arrow, the parent's name picks a hint and LoopHandler.deviceScreenAR
	/// picks one of five layouts, which sets the arrow's dash string and local x, plus local y and
	/// z rotation for How_To_07 onward. An arrow under any other parent, or a ratio matching none
	/// of the five constants, keeps its scene values. Wider layouts push the arrow further out,
	/// e.g. How_To_01 moves from x -0.05 at 4:3 to x -0.070 at 16:9.
	/// </summary>
	public virtual void  Start (){
		int i = 0 ;
		Transform tempTransform; // Create a Temporary reference to the current Transform

		// Go through all the Transforms in the array
		for ( i = 0 ; i < textArrowList.Length ; i ++ )
		{
			// Get the transform of the current object
			// and store it
			tempTransform = textArrowList[i].transform;
			
			// Only the parent's name tells the arrows apart, so renaming a hint object in the
			// scene leaves its arrow unadjusted.
			if(tempTransform.parent.gameObject.name == "How_To_01")
			{
				if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
				{
					textArrowList[i].text = "<-------------";
					tempTransform.localPosition = new Vector3(-0.05f, tempTransform.localPosition.y, tempTransform.localPosition.z);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
				{
					textArrowList[i].text = "<------------------";
					tempTransform.localPosition = new Vector3(-0.065f, tempTransform.localPosition.y, tempTransform.localPosition.z);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
				{
					textArrowList[i].text = "<-------------------";
					tempTransform.localPosition = new Vector3(-0.066f, tempTransform.localPosition.y, tempTransform.localPosition.z);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
				{
					textArrowList[i].text = "<--------------------";
					tempTransform.localPosition = new Vector3(-0.070f, tempTransform.localPosition.y, tempTransform.localPosition.z);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
				{
					textArrowList[i].text = "<-----------------";
					tempTransform.localPosition = new Vector3(-0.062f, tempTransform.localPosition.y, tempTransform.localPosition.z);
				}
			}
			else if(tempTransform.parent.gameObject.name == "How_To_07")
			{
				if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
				{
					textArrowList[i].text = "<-----------";
					// The first assignment sets x, the second sets y while keeping the new x, then
					// the arrow is tilted around z; at 4:3 it ends at local (0.072, -0.038) turned
					// to 200 degrees.
					tempTransform.localPosition = new Vector3(0.072f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.038f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 200);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
				{
					textArrowList[i].text = "<-----------------";
					tempTransform.localPosition = new Vector3(0.0851f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0376f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 191.8f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
				{
					textArrowList[i].text = "<-----------------";
					tempTransform.localPosition = new Vector3(0.0866f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0376f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 191.8f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
				{
					textArrowList[i].text = "<------------------";
					tempTransform.localPosition = new Vector3(0.09f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0376f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 191.02f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
				{
					textArrowList[i].text = "<----------------";
					tempTransform.localPosition = new Vector3(0.082f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.037f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 193.16f);
				}
			}
			else if(tempTransform.parent.gameObject.name == "How_To_08")
			{
				if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
				{
					textArrowList[i].text = "<--------";
					tempTransform.localPosition = new Vector3(0.067f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.038f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 207);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
				{
					textArrowList[i].text = "<--------------";
					tempTransform.localPosition = new Vector3(0.0789f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.037f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 195.62f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
				{
					textArrowList[i].text = "<--------------";
					tempTransform.localPosition = new Vector3(0.0806f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0375f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 194.69f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
				{
					textArrowList[i].text = "<---------------";
					tempTransform.localPosition = new Vector3(0.0843f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0373f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 193.84f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
				{
					textArrowList[i].text = "<------------";
					tempTransform.localPosition = new Vector3(0.0767f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0374f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 196.7f);
				}
			}
			else if(tempTransform.parent.gameObject.name == "How_To_09")
			{
				if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
				{
					textArrowList[i].text = "<-----";
					tempTransform.localPosition = new Vector3(0.062f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.037f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 220);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
				{
					textArrowList[i].text = "<----------";
					tempTransform.localPosition = new Vector3(0.0728f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.037f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 201.71f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
				{
					textArrowList[i].text = "<-----------";
					tempTransform.localPosition = new Vector3(0.0731f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.037f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 199.52f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
				{
					textArrowList[i].text = "<------------";
					tempTransform.localPosition = new Vector3(0.0765f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.037f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 197);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
				{
					textArrowList[i].text = "<---------";
					tempTransform.localPosition = new Vector3(0.0696f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0373f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 201.71f);
				}
			}
			else if(tempTransform.parent.gameObject.name == "How_To_10")
			{
				// How_To_10's arrow sits higher than the other tilted arrows, at local y -0.0155
				// or -0.0147 instead of about -0.037.
				if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
				{
					textArrowList[i].text = "<-----------------";
					tempTransform.localPosition = new Vector3(0.0348f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0155f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 209.2f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
				{
					textArrowList[i].text = "<----------------------";
					tempTransform.localPosition = new Vector3(0.0471f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0147f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 202.6f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
				{
					textArrowList[i].text = "<----------------------";
					tempTransform.localPosition = new Vector3(0.0495f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0147f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 202.6f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
				{
					textArrowList[i].text = "<-----------------------";
					tempTransform.localPosition = new Vector3(0.054f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0147f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 202.6f);
				}
				else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
				{
					textArrowList[i].text = "<--------------------";
					tempTransform.localPosition = new Vector3(0.0471f, tempTransform.localPosition.y, tempTransform.localPosition.z);
					tempTransform.localPosition = new Vector3(tempTransform.localPosition.x, -0.0147f, tempTransform.localPosition.z);
					tempTransform.localEulerAngles = new Vector3(tempTransform.localEulerAngles.x, tempTransform.localEulerAngles.y, 205);
				}
			}
		}
	}

	/// <summary>
	/// Loads the background only when enableHowToPlay is 1 and at least one entry of
	/// howToTextsNeededList is still 0; otherwise the renderers keep whatever texture they already
	/// had.
	/// </summary>
	public virtual void  LoadInGameAssets (){
		int i = 0 ;
		bool needLoad = false;

		// Stops at the first 0, since one is enough to need the texture; an empty list leaves
		// needLoad false.
		for(i = 0; i < LoopHandler.howToTextsNeededList.Length ; i ++)
		{
			if(LoopHandler.howToTextsNeededList[i] == 0)
			{
				needLoad = true;
				break;
			}
		}
		
		if(LoopHandler.enableHowToPlay == 1)
		{
			if(needLoad)
			{
				Texture2D howToBgTexture;
				// Resources.Load returns null when nothing exists at this path, and the cast then
				// hands null to every renderer.
				howToBgTexture = (Texture2D)Resources.Load("Texture/InGame_UI/howto_bg_256");
				
				// Reading renderer.material gives each renderer its own material instance, so the
				// texture is set per renderer rather than on a shared material asset.
				foreach ( Renderer renderer in bgRendererList ) 
					renderer.material.mainTexture = howToBgTexture;
			}
		}
	}

	/// <summary>
	/// Drops the texture reference from each background while the feature is enabled; with
	/// enableHowToPlay not equal to 1 the renderers are left as they are.
	/// </summary>
	public virtual void  UnloadInGameAssets (){		
		if(LoopHandler.enableHowToPlay == 1)
		{
			foreach ( Renderer renderer in bgRendererList ) 
				renderer.material.mainTexture = null;
		}
	}

	/// <summary>
	/// Shows only the first hint whose entry is 1, so with entries [2, 1, 1] index 1 is shown and
	/// index 2 waits for a later Init. If no entry is 1, nothing is activated and currentHowToID
	/// keeps its previous value.
	/// </summary>
	public virtual void Init () 
	{
		for(int i = 0; i < LoopHandler.howToTextsNeededList.Length; i++)
		{
			if(LoopHandler.howToTextsNeededList[i] == 1)
			{
				// Activates the hint object together with all of its children.
				howToTransformList[i].gameObject.SetActiveRecursively(true);
				currentHowToID = i;
				break;
			}
 		}
 	}

	
	/// <summary>
	/// Dismisses the currently shown hint, then rescans the list to decide whether another hint
	/// needs a pause or the whole feature can be switched off.
	/// </summary>
	public virtual void Clear () 
	{
		// Requiring the entry to still be 1 makes a repeated call, or a call after the entry
		// changed elsewhere, skip the dismissal.
		if(currentHowToID != -1 && LoopHandler.howToTextsNeededList[currentHowToID] == 1){
			LoopHandler.howToTextsNeededList[currentHowToID] = 2;
			// Persists the new state under a per-index key, e.g. index 3 is stored as
			// "howTo3-show" with value 2.
			PlayerPrefs.SetInt("howTo" + currentHowToID + "-show", LoopHandler.howToTextsNeededList[currentHowToID]);
			howToTransformList[currentHowToID].gameObject.SetActiveRecursively(false);
			currentHowToID = -1;
		}
 		
 		// The feature stays on while any entry is 0 or 1; only when every entry holds some other
 		// value, such as 2, is it switched off. An empty list also counts as nothing left.
 		var noHowToLeft = true;
 		for(int i = 0; i < LoopHandler.howToTextsNeededList.Length; i++)
		{
			// A waiting hint sets LoopHandler.needHowToPlayPause and ends the scan; any zeros
			// before it have already cleared noHowToLeft.
			if(LoopHandler.howToTextsNeededList[i] == 1)
			{
				noHowToLeft = false;
				LoopHandler.needHowToPlayPause = true;
				break;
			}
			
			if(LoopHandler.howToTextsNeededList[i] == 0)
				noHowToLeft = false;
		}
		
		// For example [2, 2, 2] arrives here with noHowToLeft true, so enableHowToPlay becomes 0
		// and is saved under "howToOn".
		if(noHowToLeft){
			LoopHandler.enableHowToPlay = 0;
			PlayerPrefs.SetInt("howToOn", LoopHandler.enableHowToPlay);
		}
 	}

	/// <summary>
	/// Has no body and does nothing when called.
	/// </summary>
	public virtual void Main () 
	{
	}
}
