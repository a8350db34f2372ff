/*
 * Runs the game's whole screen flow from one MonoBehaviour as a two-level state machine kept in
 * static fields: a main state (splash, main menu, credits, in game, pause, game over, game clear)
 * and an enter/update/exit sub state. Awake measures the screen, sorts it into an aspect-ratio
 * bucket, picks a platform code, hooks the billing, ad and alert plugin events, loads saved
 * preferences and lays out the scene. Each frame, Update turns one tracked touch or mouse click
 * into button flags by raycasting colliders, then runs the branch for the current states. A
 * transition sets loopNewState in EXIT_STATE, then records the target as loopMainState and the old
 * state as loopPrevState, which ActivateUI reads to show and hide objects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One instance is expected in the scene; its static fields act as shared game state that other
/// classes read, and some of them write, such as the need* request flags.
/// </summary>
[System.Serializable]
public class LoopHandler : MonoBehaviour
{
	//Attributes
	[System.NonSerialized] public static 	int 		PLATFORM_IOS = 0;
	[System.NonSerialized] public static 	int 		PLATFORM_ANDROID = 1;
	[System.NonSerialized] public static 	int 		PLATFORM_WINPHONE = 2;
	[System.NonSerialized] public static 	int 		PLATFORM_PSVITA = 3;
	[System.NonSerialized] public static 	int 		PLATFORM_DESKTOP = 4;
	/// <summary>
	/// Aspect-ratio buckets: Awake snaps the measured ratio to one of these, and
	/// AdjustToCurrentScreen and the menu logo placement then test deviceScreenAR with ==. That
	/// exact float comparison holds only because deviceScreenAR is always copied from these same
	/// fields.
	/// </summary>
	[System.NonSerialized] public static 	float		SCREEN_AR_3_2	= 1.50f;
	[System.NonSerialized] public static 	float		SCREEN_AR_4_3 	= 1.33f;
	[System.NonSerialized] public static 	float		SCREEN_AR_5_3 	= 1.66f;
	[System.NonSerialized] public static 	float		SCREEN_AR_5_3_B = 1.70f;
	[System.NonSerialized] public static 	float		SCREEN_AR_16_9 	= 1.77f;
	[System.NonSerialized] public static 	float		SCREEN_AR_16_10	= 1.60f;
	[System.NonSerialized] public static	float		SCREEN_AR_9_5	= 1.80f;
	/// <summary>
	/// Main-state codes held in loopMainState, loopPrevState and loopNewState; NONE (-1) in the
	/// last two means there is no previous state or no pending target.
	/// </summary>
	[System.NonSerialized] public static 	int 		SPLASH_STATE = 0;
	[System.NonSerialized] public static 	int 		MAIN_STATE = 1;
	[System.NonSerialized] public static 	int 		CREDITS_STATE = 2;
	[System.NonSerialized] public static 	int 		INGAME_STATE = 3;
	[System.NonSerialized] public static 	int 		PAUSE_STATE = 4;
	[System.NonSerialized] public static 	int 		GAMEOVER_STATE = 5;
	[System.NonSerialized] public static 	int 		GAME_CLEAR_STATE = 6;
	/// <summary>
	/// Sub-state codes: ENTER_STATE does setup, and some branches stay in it for several frames
	/// until a condition holds; UPDATE_STATE handles input every frame; EXIT_STATE does teardown
	/// and then hands over to the next main state.
	/// </summary>
	[System.NonSerialized] public static 	int 		ENTER_STATE = 0;
	[System.NonSerialized] public static 	int 		UPDATE_STATE = 1;
	[System.NonSerialized] public static 	int 		EXIT_STATE = 2;
	[System.NonSerialized] public static 	int 		SHOW_SUBMENU = 0;
	[System.NonSerialized] public static 	int 		HIDE_SUBMENU = 1;
	[System.NonSerialized] public static 	int 		NONE = -1;
	/// <summary>
	/// Sets the length of howToTextsNeededList and so the number of "howToN-show" preference keys,
	/// N running from 0 to 14.
	/// </summary>
	[System.NonSerialized] public static 	int 		HOW_TO_COUNT = 15;
	/// <summary>
	/// Awake always stores the longer screen side in xWidth and the shorter in yHeight, so xWidth /
	/// yHeight is at least 1 in any orientation.
	/// </summary>
	[System.NonSerialized] public static 	float 		xWidth;
	[System.NonSerialized] public static 	float 		yHeight;
	[System.NonSerialized] public static	int			devicePlatform;
	[System.NonSerialized] public static	float		deviceScreenAR;
	/// <summary>
	/// The game always starts in the splash screen's enter step, with no previous and no pending
	/// state.
	/// </summary>
	[System.NonSerialized] public static	int 		loopMainState = SPLASH_STATE;
	[System.NonSerialized] public static	int 		loopSubState = ENTER_STATE;
	[System.NonSerialized] public static	int 		loopPrevState = NONE;
	[System.NonSerialized] public static	int 		loopNewState = NONE;
	/// <summary>
	/// Id of the single finger whose touches count as input; -1 means no finger is claimed, and the
	/// next touch that begins will claim it.
	/// </summary>
	[System.NonSerialized] public static	int 		currentFingerID = -1;
	/// <summary>
	/// These settings are ints holding 1 (on) or 0 (off) because they are stored with
	/// PlayerPrefs.SetInt and read back with GetInt.
	/// </summary>
	[System.NonSerialized] public static	int 		enableHowToPlay = 1;
	[System.NonSerialized] public static	int 		enableMusic = 1;
	[System.NonSerialized] public static	int 		enableSound = 1;
	/// <summary>
	/// gameInPause means gameplay is halted (pause, how-to pause, game over or clear screens). The
	/// need* flags are requests: OnApplicationPause and other code set them, and Update acts on
	/// them during the in-game update step.
	/// </summary>
	[System.NonSerialized] public static 	bool 		gameInPause = false;
	[System.NonSerialized] public static 	bool 		needGamePauseState = false;
	[System.NonSerialized] public static 	bool 		needGameOverState = false;
	[System.NonSerialized] public static 	bool 		needGameClearState = false;
	[System.NonSerialized] public static 	bool 		needHowToPlayPause = false;
	/// <summary>
	/// One entry per how-to text. InitUserData turns a stored 1 into 0. The how-to button writes 2
	/// into every entry when switching the hints off and 0 when switching them on. If every entry
	/// is nonzero at load, the hints start switched off.
	/// </summary>
	[System.NonSerialized] public static 	int[] 		howToTextsNeededList = null;
	/// <summary>
	/// timer1 debounces the quit and purchase buttons and also times the splash hold and the retry
	/// delay; timer2, timer3 and timer4 debounce more-games, leaderboards and clear-data; timer5
	/// drives the menu hint text and hand animation cycle.
	/// </summary>
	private 								float 		timer1 = 0;
	private 								float 		timer2 = 0;
	private 								float 		timer3 = 0;
	private 								float 		timer4 = 0;
	private 								float 		timer5 = 0;
	/// <summary>
	/// Set when in-game entry finishes so the black overlay fades out during the first in-game
	/// update frames.
	/// </summary>
	private 							 	bool 		needInGameFadeIn = false;
	/// <summary>
	/// Menu button position recorded by AdjustToCurrentScreen, so the game-clear screen can move
	/// the button to the center and later put it back.
	/// </summary>
	private 							 	Vector3 	defaultMenuButtonPos = Vector3.zero;
	private 							 	Vector3 	defaultPurchaseButtonScale = Vector3.zero;
	/// <summary>
	/// Phase of the blinking slice hint: 0 while its alpha rises, 1 while it falls.
	/// </summary>
	private 							 	int 		textSliceState = 0;
	/// <summary>
	/// Running time fed into a sine wave that makes the purchase button pulse.
	/// </summary>
	private 							 	float 		angleRot1 = 0;
	/// <summary>
	/// Read when the splash hold ends: the menu opens only while this is true, otherwise a license
	/// alert is shown and the splash waits.
	/// </summary>
	private 							 	bool 		isAppLicensed = true;
	/// <summary>
	/// Chooses between the regular and the smart banner format when the banner is first created.
	/// </summary>
	private 								bool 		isTablet = false;
	/// <summary>
	/// The banner is created once and afterwards only hidden or shown; this flag records that it
	/// exists and is cleared when a purchase destroys it.
	/// </summary>
	private									bool		isBannerCreated = false;
	private									bool		isIADAvailable = false;
	private									bool		isInAppBillingSupported = false;
	private									bool 		isContent1Unlocked = false;
	/// <summary>
	/// Ad network selectors passed to ShowExtraInterstitialAd as serviceType.
	/// </summary>
	[System.NonSerialized] public static	int 		STANDARD = 0;
	[System.NonSerialized] public static	int 		CHARTBOOST = 1;
	[System.NonSerialized] public static	int 		APPFLOOD = 2;
	/// <summary>
	/// Set when the more-games button is pressed, so a later cache callback knows the user asked
	/// for the list; cleared once the list is shown or fails to load.
	/// </summary>
	private 								bool		requestMoreApps = false;
	/// <summary>
	/// Interstitial pacing: interstitialShowInterval counts calls since an interstitial was
	/// triggered, and interstitialTimer counts seconds since then, with -1 meaning none has been
	/// triggered yet.
	/// </summary>
	private 								int			interstitialShowInterval = 0;
	private 								float 		interstitialTimer = -1;
	/// <summary>
	/// Minimum gap in seconds between interstitials, measured with the capped deltaTime from
	/// Update.
	/// </summary>
	private								    float 		INTERSTITIAL_TTL = 100;
	private								    int 		INTERSTITIAL_MENU_FREQUENCY = 2;
	private								    int 		INTERSTITIAL_INGAME_FREQUENCY = 2;
	/// <summary>
	/// Selects a store variant on Android that swaps ad, review and store calls in many branches;
	/// samsungExtraAds is switched on only by the web reply in Start, and samsungSocialGaming
	/// decides whether that variant shows the leaderboard button.
	/// </summary>
	private									bool		isSamsungAndroidMarket = false;
	private									bool		samsungExtraAds = false;
	private									bool		samsungSocialGaming = false;
	
	//Scene's gameobjects
	public Renderer 		eLANBEVIALogoRenderer;
	/// <summary>
	/// Scene references assigned in the inspector. Awake reads the transform and collider of the
	/// button renderers, so each button object needs a collider.
	/// </summary>
	public Renderer 		bgStaticRenderer;
	public Renderer 		bgParallax01Renderer;
	public Renderer 		bgParallax02Renderer;
	public Renderer 		bgCloudTopRenderer;
	public Renderer 		bgCloudBottomRenderer;
	public Renderer 		eHandRenderer;
	public Renderer 		eZantetsuRenderer;
	public Renderer 		eRanRenderer;
	public Renderer 		bgBlackRenderer;
	public Renderer 		buttonMoreGamesRenderer;
	public Renderer 		buttonSocialGamingRenderer;
	public Renderer 		buttonCreditsRenderer;
	public Renderer 		buttonQuitRenderer;
	public Renderer 		buttonPurchaseRenderer;
	public Renderer 		buttonBackRenderer;
	public Renderer 		buttonClearRenderer;
	public Renderer 		buttonHowToRenderer;
	public Renderer 		buttonMusicRenderer;
	public Renderer 		buttonSoundRenderer;
	public Renderer 		buttonMenuRenderer;
	public Renderer 		buttonResumeRenderer;
	public Renderer 		buttonPauseRenderer;
	public Renderer 		buttonJumpRenderer;
	public Renderer 		buttonHowToOffRenderer;
	public Renderer 		buttonMusicOffRenderer;
	public Renderer 		buttonSoundOffRenderer;
	/// <summary>
	/// Cached in Awake from the matching renderers so Update does not look up components every
	/// frame.
	/// </summary>
	private Transform		buttonPurchaseTransform;
	private Transform		buttonMenuTransform;
	private Transform		buttonResumeTransform;
	private Transform		buttonPauseTransform;
	private Transform		buttonJumpTransform;
	private Collider		buttonMoreGamesCollider;
	private Collider		buttonSocialGamingCollider;
	private Collider		buttonCreditsCollider;
	private Collider		buttonQuitCollider;
	private Collider		buttonPurchaseCollider;
	private Collider		buttonBackCollider;
	private Collider		buttonClearCollider;
	private Collider		buttonHowToCollider;
	private Collider		buttonMusicCollider;
	private Collider		buttonSoundCollider;
	private Collider		buttonMenuCollider;
	private Collider		buttonResumeCollider;
	private Collider		buttonPauseCollider;
	private Collider		buttonJumpCollider;
	public TextMesh 		textGameVersion;
	public TextMesh 		textSlice;
	public TextMesh 		textPause;
	public TextMesh 		textRetry;
	public TextMesh 		textScore;
	public TextMesh 		textLevel;
	public TextMesh 		textLevelCounter;
	public TextMesh 		textLoading;
	public TextMesh 		textReward;
	/// <summary>
	/// Collaborators: the stage runs gameplay, the how-to manager shows hints during a how-to
	/// pause, and the transition scripts animate menu bars and characters that the state machine
	/// waits on.
	/// </summary>
	public StageHandler		stageScript;
	public HowToPlayManager	howToManagerScript;
	public TransitionHandler mainMenubarScript;
	public TransitionHandler creditsMenubarScript;
	public TransitionHandler ranTransitionScript;
	public Transform		mainStateLogoTransform;
	public Transform		creditsStateInfoTransform;
	public Transform		gameClearStateInfoTransform;
	/// <summary>
	/// Both are taken from the logo instance made each time the main menu is entered; the slice
	/// script's state starting the game is the menu's way to begin play.
	/// </summary>
	private SliceHandler 	gameLogoSliceScript;
	private TransitionHandler gameLogoTransitionScript;
	private Camera			mainCamera;
	/// <summary>
	/// Set by LoadMenuAssets and set to null by UnloadMenuAssets; main-menu entry instantiates it,
	/// so menu assets must be loaded before every return to the menu.
	/// </summary>
	private Transform		gameLogoPrefab;
	
	/// <summary>
	/// Order matters here: components are cached, then the screen and platform are measured,
	/// plugins are hooked, then InitUserData (which needs devicePlatform), then
	/// AdjustToCurrentScreen (which needs deviceScreenAR), then ActivateUI for the splash state.
	/// </summary>
	public virtual void Awake()
	{
		buttonPurchaseTransform = buttonPurchaseRenderer.transform;
		buttonMenuTransform = buttonMenuRenderer.transform;
		buttonResumeTransform = buttonResumeRenderer.transform;
		buttonPauseTransform = buttonPauseRenderer.transform;
		buttonJumpTransform = buttonJumpRenderer.transform;
		buttonMoreGamesCollider = buttonMoreGamesRenderer.collider;
		buttonSocialGamingCollider = buttonSocialGamingRenderer.collider;
		buttonCreditsCollider = buttonCreditsRenderer.collider;
		buttonQuitCollider = buttonQuitRenderer.collider;
		buttonPurchaseCollider = buttonPurchaseRenderer.collider;
		buttonBackCollider = buttonBackRenderer.collider;
		buttonClearCollider = buttonClearRenderer.collider;
		buttonHowToCollider = buttonHowToRenderer.collider;
		buttonMusicCollider = buttonMusicRenderer.collider;
		buttonSoundCollider = buttonSoundRenderer.collider;
		buttonMenuCollider = buttonMenuRenderer.collider;
		buttonResumeCollider = buttonResumeRenderer.collider;
		buttonPauseCollider = buttonPauseRenderer.collider;
		buttonJumpCollider = buttonJumpRenderer.collider;
		// Swapping the sides for portrait keeps the ratio at 1 or above, so one set of thresholds
		// covers both orientations.
		if(Screen.width >= Screen.height)
		{
			xWidth = Screen.width;
			yHeight = Screen.height;
		}
		else 
		{
			xWidth = Screen.height;
			yHeight = Screen.width;
		}
		
		deviceScreenAR = xWidth / yHeight;
		
		// Each threshold sits between two bucket values. For example, 1024x768 gives 1.333 and
		// becomes 4:3; 2560x1600 gives 1.6 and becomes 16:10; 800x480 gives 1.667 and becomes 5:3;
		// 1024x600 gives 1.707 and becomes SCREEN_AR_5_3_B; 1920x1080 gives 1.778 and becomes
		// 16:9.
		if(deviceScreenAR <= 1.415f)
			deviceScreenAR = SCREEN_AR_4_3;
		else if(deviceScreenAR <= 1.55f)
			deviceScreenAR = SCREEN_AR_3_2;
		else if(deviceScreenAR <= 1.63f)
			deviceScreenAR = SCREEN_AR_16_10;
		else if(deviceScreenAR <= 1.68f)
			deviceScreenAR = SCREEN_AR_5_3;
		else if(deviceScreenAR <= 1.735f)
			deviceScreenAR = SCREEN_AR_5_3_B;
		else
			deviceScreenAR = SCREEN_AR_16_9;
		
		// Only the iPhone and Android players get their own codes; every other runtime, the editor
		// included, falls to PLATFORM_DESKTOP through the default case.
		switch(Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
			devicePlatform = PLATFORM_IOS;
			break;
		case RuntimePlatform.Android:
			devicePlatform = PLATFORM_ANDROID;
			break;
		case RuntimePlatform.OSXDashboardPlayer:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsWebPlayer:
		default:
			devicePlatform = PLATFORM_DESKTOP;
			break;
		}
		
		// Mobile screens are kept on during splash and menus; pause, game over and clear screens
		// hand sleep back to the system setting.
		if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(devicePlatform == PLATFORM_IOS)
		{
		}
		else if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
		{
			// Screen.dpi reports 0 when the density is unknown, so a pixel-size rule is used
			// instead: 1024x600 or larger counts as a tablet.
			if(Screen.dpi <= 0)
			{
				if(xWidth >= 1024 && yHeight >= 600)
					isTablet = true;
			}
			else
			{
				// Physical diagonal in inches. For example, 1280x800 at 213 dpi gives 6.01 x 3.76
				// inches, a diagonal of about 7.1 and so a tablet; 800x480 at 240 dpi gives a
				// diagonal of about 3.9 and so a phone.
				float inchX = xWidth/Screen.dpi;
				float inchY = yHeight/Screen.dpi;
				double diagonalLength = Mathf.Sqrt(Mathf.Pow(inchX, 2) + Mathf.Pow(inchY, 2));
				if(diagonalLength >= 6.0f)
					isTablet = true;
			}
		}
		
		// The leaderboard service is chosen per platform; the alternate Android store variant
		// starts a session with no service.
		if(devicePlatform == PLATFORM_ANDROID)
		{
			if(!isSamsungAndroidMarket)
				SocialGaming.InitGameSession(SocialGaming.PLAY_GAMES);
			else
				SocialGaming.InitGameSession(SocialGaming.NONE);
		}
		else if(devicePlatform == PLATFORM_IOS)
			SocialGaming.InitGameSession(SocialGaming.GAME_CENTER);
		
		// Android dialogs report the pressed button's label to AlertButtonClickedEvent, which
		// dispatches on that text.
		if(devicePlatform == PLATFORM_ANDROID)
			EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClickedEvent;
		else if(devicePlatform == PLATFORM_IOS)
		{
		}
		
		if(devicePlatform == PLATFORM_ANDROID)
		{
			// Handlers are attached before init, so any event raised during init already has a
			// listener; BillingSupportedEvent decides whether the purchase button can start a
			// purchase.
			IABAndroidManager.billingSupportedEvent += BillingSupportedEvent;
			IABAndroidManager.purchaseSucceededEvent += PurchaseSucceededEvent;
			IABAndroidManager.purchaseFailedEvent += PurchaseFailedEvent;
			IABAndroidManager.purchaseCancelledEvent += PurchaseCancelledEvent;
			IABAndroidManager.purchaseRefundedEvent += PurchaseRefundedEvent;
			IABAndroidManager.transactionsRestoredEvent += TransactionsRestoredEvent;		
			
			IABAndroid.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
		}
		else if(devicePlatform == PLATFORM_IOS)
		{
		}
		
		// Ad callbacks: an AdMob interstitial is displayed when it arrives, and the Chartboost
		// cache callbacks show or fall back depending on the game state.
		if(devicePlatform == PLATFORM_ANDROID)
		{
			AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;
		
			AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
				
			ChartboostAndroidManager.didCacheInterstitialEvent += DidCacheInterstitialEvent;
			ChartboostAndroidManager.didCacheMoreAppsEvent += DidCacheMoreAppsEvent;
			ChartboostAndroidManager.didFailToCacheInterstitialEvent += DidFailToCacheInterstitialEvent;
			ChartboostAndroidManager.didFailToCacheMoreAppsEvent += DidFailToCacheMoreAppsEvent;
			
			ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", false);
			
			if(!isSamsungAndroidMarket)
				AppLift.AppBrain.Init();
		}
		else if(devicePlatform == PLATFORM_IOS)
		{
		}
		
		// InitUserData loads the saved settings, AdjustToCurrentScreen lays the scene out for the
		// bucket, and ActivateUI in SPLASH_STATE activates the logo object but disables its
		// renderer, which Update's splash entry uses as its first-frame marker.
		Application.targetFrameRate = 60;
		InitUserData();
		AdjustToCurrentScreen();
		ActivateUI();
		
		// Used every frame to turn touch and mouse positions into rays for the button colliders.
		mainCamera = Camera.main;
		
		//Allocating 4MB of throwaway memory before starting
		object[] garbage = new object[4096];
		// The array is dropped right after filling, and UnloadUnusedGameAssets ends in CleanUp,
		// which unloads unused assets and forces a garbage collection.
		for(int i = 0; i < garbage.Length; i++)
			garbage[i] = new byte[1024];
		garbage = null;
		
		// Runs after InitUserData and layout, so its CleanUp also collects anything those steps
		// left behind.
		UnloadUnusedGameAssets();
		
		AntiPiracyCheck();
	}
	
	/// <summary>
	/// Runs as a coroutine after Awake. Only the alternate Android store variant with network
	/// access asks a web script whether extra ads are enabled, and samsungExtraAds turns true only
	/// if the reply body is exactly "yes". Until the reply arrives the flag stays false, so ad
	/// branches take their no-extra-ads path.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable 
			&& devicePlatform == PLATFORM_ANDROID && isSamsungAndroidMarket)
		{
			string url01 = "https://script.google.com/macros/" +
				"s/YOUR_SCRIPT_ID" +
				"/exec?value=zantetsuken-samsung_extra_ads";
			
			WWW www01 = new WWW(url01);
			yield return www01;
			if(www01.text == "yes")
				samsungExtraAds = true;
		}
	}
	
	/// <summary>
	/// Each frame first reduces input to at most one pressed-button flag, then runs exactly one
	/// main-state branch and, within it, one sub-state branch; a state change made this frame takes
	/// effect on the next Update.
	/// </summary>
	public virtual void Update()
	{
		// Caps the step at 1/16 s (0.0625), so after a long hitch fades and timers move as if 62.5
		// ms had passed; the splash fade at 0.75 per second then gains at most about 0.047 alpha
		// in one frame.
		float deltaTime = Time.deltaTime;
		if(deltaTime >= 1.0f / 16.0f)
			deltaTime = 1.0f / 16.0f;
		
		// The interstitial clock only runs once an interstitial has been triggered; -1 keeps it
		// stopped.
		if(interstitialTimer != -1)
			interstitialTimer += deltaTime;
		
		Ray theRay = new Ray();
		RaycastHit theHit = new RaycastHit();
			
		// Set when a began touch lands on an in-game or pause-screen button, so that finger stays
		// claimed until it lifts.
		bool ignoreTouch = false;
		
		bool touchMoreGamesButton = false;
		bool touchSocialGamingButton = false;
		bool touchCreditsButton = false;
		bool touchQuitButton = false;
		bool touchPurchaseButton = false;
		bool touchBackButton = false;
		bool touchClearButton = false;
		bool touchHowToButton = false;
		bool touchMusicButton = false;
		bool touchSoundButton = false;
		bool touchMenuButton = false;
		bool touchResumeButton = false;
		bool touchPauseButton = false;
		bool touchJumpButton = false;
		
		// Only one finger is followed: the first touch to begin claims its id, and touches from
		// other fingers are skipped.
		if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
		{
			for(int i = 0; i < Input.touches.Length; i++)
			{
				if(currentFingerID == -1 && Input.touches[i].phase == TouchPhase.Began)
					currentFingerID = Input.touches[i].fingerId;
					
				if(currentFingerID != Input.touches[i].fingerId)
					continue;
					
				theRay = mainCamera.ScreenPointToRay(Input.touches[i].position);
				// Only the began phase is hit-tested, so holding or sliding onto a button does
				// nothing. The else-if chain means the first collider hit wins, and rays reach 20
				// units.
				if(Input.touches[i].phase == TouchPhase.Began)
				{
					// Order pause, resume, jump: where these colliders overlap, pause takes the
					// touch.
					if(loopMainState == INGAME_STATE)
					{
						if(buttonPauseCollider.Raycast(theRay, out theHit, 20.0f))
						{
							ignoreTouch = true;
							touchPauseButton = true;
						}
						else if(buttonResumeCollider.Raycast(theRay, out theHit, 20.0f))
						{
							ignoreTouch = true;
							touchResumeButton = true;
						}
						else if(buttonJumpCollider.Raycast(theRay, out theHit, 20.0f))
						{
							ignoreTouch = true;
							touchJumpButton = true;
						}
					}
					else if(loopMainState == MAIN_STATE || loopMainState == CREDITS_STATE)
					{
						// Main menu and credits share one collider list; each state's handler
						// later reads only the flags it cares about.
						if(buttonBackCollider.Raycast(theRay, out theHit, 20.0f))
							touchBackButton = true;
						else if(buttonMoreGamesCollider.Raycast(theRay, out theHit, 20.0f))
							touchMoreGamesButton = true;
						else if(buttonSocialGamingCollider.Raycast(theRay, out theHit, 20.0f))
							touchSocialGamingButton = true;
						else if(buttonCreditsCollider.Raycast(theRay, out theHit, 20.0f))
							touchCreditsButton = true;
						else if(buttonQuitCollider.Raycast(theRay, out theHit, 20.0f))
							touchQuitButton = true;
						else if(buttonPurchaseCollider.Raycast(theRay, out theHit, 20.0f))
							touchPurchaseButton = true;
						else if(buttonClearCollider.Raycast(theRay, out theHit, 20.0f))
							touchClearButton = true;
						else if(buttonHowToCollider.Raycast(theRay, out theHit, 20.0f))
							touchHowToButton = true;
						else if(buttonMusicCollider.Raycast(theRay, out theHit, 20.0f))
							touchMusicButton = true;
						else if(buttonSoundCollider.Raycast(theRay, out theHit, 20.0f))
							touchSoundButton = true;
					}
					else if(loopMainState == PAUSE_STATE || loopMainState == GAMEOVER_STATE || loopMainState == GAME_CLEAR_STATE)
					{
						// Pause, game over and clear screens only know the menu and resume
						// buttons; game over uses resume as retry.
						if(buttonMenuCollider.Raycast(theRay, out theHit, 20.0f))
						{
							ignoreTouch = true;
							touchMenuButton = true;
						}
						else if(buttonResumeCollider.Raycast(theRay, out theHit, 20.0f))
						{
							ignoreTouch = true;
							touchResumeButton = true;
						}
					}
					
					// A began touch that hit no in-game or overlay button (menu buttons never set
					// ignoreTouch) releases the finger at once, so the next new touch can be
					// claimed.
					if(!ignoreTouch)
						currentFingerID = -1;
				}
				else if(Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
					currentFingerID = -1;
			}
		}
		else if(devicePlatform == PLATFORM_DESKTOP)
		{
			// Desktop tests only the frame the left button goes down, with no finger tracking.
			if(Input.GetMouseButtonDown(0))
			{
				theRay = mainCamera.ScreenPointToRay(Input.mousePosition);
				
				if(loopMainState == INGAME_STATE)
				{
					if(buttonPauseCollider.Raycast(theRay, out theHit, 20.0f))
						touchPauseButton = true;
					else if(buttonResumeCollider.Raycast(theRay, out theHit, 20.0f))
						touchResumeButton = true;
					else if(buttonJumpCollider.Raycast(theRay, out theHit, 20.0f))
						touchJumpButton = true;
				}
				else if(loopMainState == MAIN_STATE || loopMainState == CREDITS_STATE)
				{
					if(buttonBackCollider.Raycast(theRay, out theHit, 20.0f))
						touchBackButton = true;
					else if(buttonMoreGamesCollider.Raycast(theRay, out theHit, 20.0f))
						touchMoreGamesButton = true;
					else if(buttonSocialGamingCollider.Raycast(theRay, out theHit, 20.0f))
						touchSocialGamingButton = true;
					else if(buttonCreditsCollider.Raycast(theRay, out theHit, 20.0f))
						touchCreditsButton = true;
					else if(buttonQuitCollider.Raycast(theRay, out theHit, 20.0f))
						touchQuitButton = true;
					else if(buttonPurchaseCollider.Raycast(theRay, out theHit, 20.0f))
						touchPurchaseButton = true;
					else if(buttonClearCollider.Raycast(theRay, out theHit, 20.0f))
						touchClearButton = true;
					else if(buttonHowToCollider.Raycast(theRay, out theHit, 20.0f))
						touchHowToButton = true;
					else if(buttonMusicCollider.Raycast(theRay, out theHit, 20.0f))
						touchMusicButton = true;
					else if(buttonSoundCollider.Raycast(theRay, out theHit, 20.0f))
						touchSoundButton = true;
				}
				else if(loopMainState == PAUSE_STATE || loopMainState == GAMEOVER_STATE || loopMainState == GAME_CLEAR_STATE)
				{
					if(buttonMenuCollider.Raycast(theRay, out theHit, 20.0f))
						touchMenuButton = true;
					else if(buttonResumeCollider.Raycast(theRay, out theHit, 20.0f))
						touchResumeButton = true;
				}
			}
		}
		
		if(loopMainState == SPLASH_STATE)
		{
			if(loopSubState == ENTER_STATE)
			{
				// The renderer being disabled marks the first splash frame: menu assets load, menu
				// music starts and the logo begins fully transparent.
				if(!eLANBEVIALogoRenderer.enabled)
				{
					LoadMenuAssets();
					
					AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					
					eLANBEVIALogoRenderer.enabled = true;
					Color tempColor = eLANBEVIALogoRenderer.material.color;
					tempColor.a = 0;
					eLANBEVIALogoRenderer.material.color = tempColor;
				}
				else
				{
					Color tempColor1 = eLANBEVIALogoRenderer.material.color;
					// Fades in at 0.75 alpha per second, about 1.33 s to full, then the alpha is
					// clamped to 1 and the hold begins.
					tempColor1.a += deltaTime * 0.75f;
					eLANBEVIALogoRenderer.material.color = tempColor1;
					if(eLANBEVIALogoRenderer.material.color.a >= 1)
					{
						timer1 = 0;
						
						Color tempColor2 = eLANBEVIALogoRenderer.material.color;
						tempColor2.a = 1;
						eLANBEVIALogoRenderer.material.color = tempColor2;
						
						loopSubState = UPDATE_STATE;
					}
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// Holds the logo for 2 s. timer1 = -1 freezes the hold while the license alert is
				// up; the alert's Retry sets timer1 back to 0, which restarts the hold and the
				// check.
				if(timer1 != -1 && timer1 < 2)
					timer1 += deltaTime;
				else if(timer1 != -1 && timer1 >= 2)
				{
					if(isAppLicensed)
					{	
						loopSubState = EXIT_STATE;
						loopNewState = MAIN_STATE;
					}
					else if(!isAppLicensed)
					{
						timer1 = -1;
				
						if(devicePlatform == PLATFORM_ANDROID)
							EtceteraAndroid.showAlert("License Checking", "The license check has failed. Check your internet connection.", "Retry", "Quit");
						else if(devicePlatform == PLATFORM_IOS)
						{
						}
					}
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Fades out over about 1.33 s. The black overlay is then set fully opaque, because
				// main-menu entry runs its one-time setup only while that alpha is exactly 1.
				Color tempColor = eLANBEVIALogoRenderer.material.color;
				tempColor.a -= deltaTime * 0.75f;
				eLANBEVIALogoRenderer.material.color = tempColor;
				if(eLANBEVIALogoRenderer.material.color.a <= 0)
				{
					timer1 = 0;
					
					Color tempColor2 = bgBlackRenderer.material.color;
					tempColor2.a = 1;
					bgBlackRenderer.material.color = tempColor2;
					
					// After this the logo renderer reference compares equal to null, which is why
					// ActivateUI checks it before touching the object.
					Destroy(eLANBEVIALogoRenderer.gameObject);
					
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SPLASH_STATE;
					loopNewState = NONE;
					
					Debug.Log("SPLASH_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE");
					Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
				}
			}
		}
		else if(loopMainState == MAIN_STATE)
		{
			//UI
			bgCloudTopRenderer.material.mainTextureOffset = new Vector2(0, bgCloudTopRenderer.material.mainTextureOffset.y + deltaTime * LevelConfigurator.CAM_X_SPEED * 0.5f);
			// The two cloud layers scroll at half and a quarter of LevelConfigurator.CAM_X_SPEED;
			// subtracting 1 once past 1.0 keeps the offset bounded.
			bgCloudBottomRenderer.material.mainTextureOffset = new Vector2(0, bgCloudBottomRenderer.material.mainTextureOffset.y + deltaTime * LevelConfigurator.CAM_X_SPEED * 0.25f);
			if(bgCloudTopRenderer.material.mainTextureOffset.y > 1.0f)
				bgCloudTopRenderer.material.mainTextureOffset = new Vector2(0, bgCloudTopRenderer.material.mainTextureOffset.y - 1.0f);
			if(bgCloudBottomRenderer.material.mainTextureOffset.y > 1.0f)
				bgCloudBottomRenderer.material.mainTextureOffset = new Vector2(0, bgCloudBottomRenderer.material.mainTextureOffset.y - 1.0f);
			
			if(loopSubState == ENTER_STATE)
			{
				// The overlay alpha being exactly 1 marks the first frame after arriving from
				// splash, pause, game over or clear, since each of those sets it to 1; the fade
				// below lowers it in the same frame, so this block runs once. Returning from
				// credits finds alpha 0 and skips it, keeping the existing logo.
				if(bgBlackRenderer.material.color.a == 1.0f)
				{
					// Coming back from an in-game screen: the loading text is hidden, menu music
					// restarts and the banner is hidden right away.
					if(loopPrevState == PAUSE_STATE || loopPrevState == GAMEOVER_STATE || loopPrevState == GAME_CLEAR_STATE)
					{
						textLoading.gameObject.active = false;
						textLoading.renderer.enabled = false;
						
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
						
						if(!isContent1Unlocked)
							StartCoroutine(ShowBannerAd(false, 0));
					}
					
					// A new logo instance is made on every menu visit because leaving for the game
					// destroys the previous one.
					Transform gameLogoInstance = (Transform) Instantiate(gameLogoPrefab, gameLogoPrefab.position, gameLogoPrefab.rotation);
					gameLogoInstance.parent = mainStateLogoTransform;
					gameLogoSliceScript = (SliceHandler) gameLogoInstance.GetComponent(typeof(SliceHandler));
					gameLogoTransitionScript = (TransitionHandler) gameLogoInstance.GetComponent(typeof(TransitionHandler));
					
					// Only the logo's x is adjusted per bucket, and the 4:3 bucket also gets a
					// fixed scale; the 3:2 bucket keeps the prefab's position.
					if(deviceScreenAR == SCREEN_AR_4_3)
					{
						float auxF = 0.775f;
						Vector3 auxV = gameLogoInstance.position;
						auxV.x = auxF;  gameLogoInstance.position = auxV;
						gameLogoInstance.localScale = new Vector3(24.0f, 12.0f, 12.0f);
					}
					else if(deviceScreenAR == SCREEN_AR_5_3)
					{
						float auxF = 0.825f;
						Vector3 auxV = gameLogoInstance.position;
						auxV.x = auxF;  gameLogoInstance.position = auxV;
					}
					else if(deviceScreenAR == SCREEN_AR_5_3_B)
					{
						float auxF = 0.835f;
						Vector3 auxV = gameLogoInstance.position;
						auxV.x = auxF;  gameLogoInstance.position = auxV;
					}
					else if(deviceScreenAR == SCREEN_AR_16_9)
					{
						float auxF = 0.84f;
						Vector3 auxV = gameLogoInstance.position;
						auxV.x = auxF;  gameLogoInstance.position = auxV;
					}
					else if(deviceScreenAR == SCREEN_AR_16_10)
					{
						float auxF = 0.825f;
						Vector3 auxV = gameLogoInstance.position;
						auxV.x = auxF;  gameLogoInstance.position = auxV;
					}
					
					// Each "off" overlay covers its button while the matching setting is 0.
					if(enableHowToPlay == 1)
						buttonHowToOffRenderer.gameObject.active = false;
					else
						buttonHowToOffRenderer.gameObject.active = true;
					
					if(enableMusic == 1)
						buttonMusicOffRenderer.gameObject.active = false;
					else
						buttonMusicOffRenderer.gameObject.active = true;
					
					if(enableSound == 1)
						buttonSoundOffRenderer.gameObject.active = false;
					else
						buttonSoundOffRenderer.gameObject.active = true;
					
					gameLogoTransitionScript.StartTransition(TransitionHandler.MOVE_LEFT_TITLE);
					ranTransitionScript.StartTransition(TransitionHandler.MOVE_RIGHT_RAN);
					mainMenubarScript.StartTransition(TransitionHandler.BRING_UP_BAR);
					AudioManager.PlaySoundFX(AudioManager.SWORD_SWOSH);
	
					ActivateUI();
				}
				
				// Fades the black overlay out at 0.5 alpha per second, 2 s from fully black.
				Color tempColor = bgBlackRenderer.material.color;
				tempColor.a -= deltaTime * 0.5f;
				bgBlackRenderer.material.color = tempColor;
				if(bgBlackRenderer.material.color.a <= 0)
				{
					Color tempColor2 = bgBlackRenderer.material.color;
					tempColor2.a = 0;
					bgBlackRenderer.material.color = tempColor2;
					
					// Returning from credits skipped the one-time block above, so the title,
					// character and menu bar animations are started here instead.
					if(loopPrevState == CREDITS_STATE)
					{
						gameLogoTransitionScript.StartTransition(TransitionHandler.MOVE_LEFT_TITLE);
						ranTransitionScript.StartTransition(TransitionHandler.MOVE_RIGHT_RAN);
						mainMenubarScript.StartTransition(TransitionHandler.BRING_UP_BAR);
						AudioManager.PlaySoundFX(AudioManager.SWORD_SWOSH);
						
						ActivateUI();
					}
					
					// One interstitial attempt per menu arrival, paced by ShowExtraInterstitialAd;
					// on Android it needs the ad-removal item not bought and a network connection.
					if(devicePlatform == PLATFORM_ANDROID)
					{
						if(!isContent1Unlocked
							&& Application.internetReachability != NetworkReachability.NotReachable)
						{
							if(!isSamsungAndroidMarket || samsungExtraAds)
								ShowExtraInterstitialAd(STANDARD, INTERSTITIAL_MENU_FREQUENCY);
						}
					}
					else if(devicePlatform == PLATFORM_IOS
						&& Application.internetReachability != NetworkReachability.NotReachable)
						ShowExtraInterstitialAd(CHARTBOOST, INTERSTITIAL_MENU_FREQUENCY);
					
					// interstitialShowInterval equals 1 right after ShowExtraInterstitialAd
					// triggered an ad, so the review prompt is skipped on an arrival that just
					// started an interstitial.
					if(devicePlatform == PLATFORM_ANDROID && Application.internetReachability != NetworkReachability.NotReachable
						&& interstitialShowInterval != 1)
					{
						if(!isSamsungAndroidMarket)
							EtceteraAndroid.askForReview(2, 0, 1, "Rate Ninja Slash!", "Support this game and rate it on Google Play! Thank You!", false);
					}
					else if(devicePlatform == PLATFORM_IOS && Application.internetReachability != NetworkReachability.NotReachable
						&& interstitialShowInterval != 1)
					{
					}
					
					// Cleared so the more-apps pre-cache below cannot open the list without a
					// button press.
					if(requestMoreApps)
						requestMoreApps = false;
					
					if(devicePlatform == PLATFORM_ANDROID)
					{
						if(!isSamsungAndroidMarket || samsungExtraAds)
							ChartboostAndroid.cacheMoreApps();
					}
					else if(devicePlatform == PLATFORM_IOS)
					{
					}
					
					if(devicePlatform == PLATFORM_ANDROID && !isSamsungAndroidMarket)
						SocialGaming.CheckConnectionToGooglePlus();
					
					// Debounce timers start at 2 so the first press of each button is accepted at
					// once; timer5 at 0 restarts the hint cycle.
					timer1 = 2.0f;
					timer2 = 2.0f;
					timer3 = 2.0f;
					timer4 = 2.0f;
					timer5 = 0;
					
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				timer1 += deltaTime;
				timer2 += deltaTime;
				timer3 += deltaTime;
				timer4 += deltaTime;
				timer5 += deltaTime;
				
				// After 2 s the slice hint blinks: in at 2 per second (0.5 s), out at 1.5 per
				// second (about 0.67 s). When a fade-out ends with timer5 at 10 or more, the cycle
				// starts over from 0.
				if(timer5 >= 2)
				{
					if(textSliceState == 0)
					{
						Color tempColor = textSlice.renderer.material.color;
						tempColor.a += deltaTime * 2.0f;
						textSlice.renderer.material.color = tempColor;
						if(textSlice.renderer.material.color.a >= 1.0f)
						{
							textSliceState = 1;
							Color tempColor2 = textSlice.renderer.material.color;
							tempColor2.a = 1.0f;
							textSlice.renderer.material.color = tempColor2;
						}
					}
					else if(textSliceState == 1)
					{
						Color tempColor = textSlice.renderer.material.color;
						tempColor.a -= deltaTime * 1.5f;
						textSlice.renderer.material.color = tempColor;
						if(textSlice.renderer.material.color.a <= 0)
						{
							textSliceState = 0;
							
							Color tempColor2 = textSlice.renderer.material.color;
							tempColor2.a = 0;
							textSlice.renderer.material.color = tempColor2;
							
							if(timer5 >= 10)
								timer5 = 0;
						}
					}
				}
				
				// Scale = default + sin(angleRot1 * 6) * 0.5 on x and y, one pulse about every
				// 1.05 s, around the scale recorded at the end of AdjustToCurrentScreen.
				if(devicePlatform != PLATFORM_IOS)
				{
					angleRot1 += deltaTime;
					float amountChange1 = Mathf.Sin(angleRot1 * 6) * 0.5f;
					buttonPurchaseTransform.localScale = defaultPurchaseButtonScale + new Vector3(amountChange1, amountChange1, 0);
				}
				
				// The hand appears at the start of the window where timer5 is 5 to 7, moves
				// diagonally at 0.2 units per second, starts fading at 1.5 per second once y
				// reaches 0.15 (after 0.75 s), and is disabled at alpha 0.
				Transform handInstance = eHandRenderer.transform;
				if(!eHandRenderer.enabled)
				{
					if(timer5 >= 5 && timer5 <= 7)
					{
						eHandRenderer.enabled = true;
						Color tempColor = eHandRenderer.material.color;
						tempColor.a = 1;
						eHandRenderer.material.color = tempColor;
						handInstance.localPosition = new Vector3(0, 0, 0.005f);
					}
				}
				else
				{
					handInstance.localPosition = new Vector3(handInstance.localPosition.x + deltaTime * 0.2f, handInstance.localPosition.y, handInstance.localPosition.z);
					handInstance.localPosition = new Vector3(handInstance.localPosition.x, handInstance.localPosition.y + deltaTime * 0.2f, handInstance.localPosition.z);
					if(handInstance.localPosition.y >= 0.15f)
					{
						Color tempColor = eHandRenderer.material.color;
						tempColor.a -= deltaTime * 1.5f;
						eHandRenderer.material.color = tempColor;
						if(eHandRenderer.material.color.a <= 0)
							eHandRenderer.enabled = false;
					}
				}
				
				// Slicing the logo starts the game and takes precedence over any button pressed on
				// the same frame.
				if(gameLogoSliceScript != null && gameLogoSliceScript.sliceState == SliceHandler.SLICED_OBJECT)
				{
					loopSubState = EXIT_STATE;
					loopNewState = INGAME_STATE;
				}
				else
				{
					// Escape counts as quit on every platform. timer1 gives a 2 s debounce. On
					// Android with ads active and a network connection, the default store variant
					// shows an interstitial instead of the confirm dialog; desktop quits at once.
					if(touchQuitButton || Input.GetKeyDown(KeyCode.Escape))
					{
						if(timer1 >= 2)
						{
							timer1 = 0;
							
							AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							
							if(devicePlatform == PLATFORM_ANDROID)
							{
								if(!isContent1Unlocked
									&& Application.internetReachability != NetworkReachability.NotReachable)
								{
									if(!isSamsungAndroidMarket)
										AppLift.AppBrain.GetAds().ShowInterstitial();
									else
										EtceteraAndroid.showAlert("Quit Game", "Do you really want to quit?", "Quit", "Cancel");
								}
								else
									EtceteraAndroid.showAlert("Quit Game", "Do you really want to quit?", "Quit", "Cancel");
							}
							else if(devicePlatform == PLATFORM_IOS)
							{
							}
							else if(devicePlatform == PLATFORM_DESKTOP)
								Application.Quit();
						}
					}
					else if(touchPurchaseButton)
					{
						// The product id is also the PlayerPrefs key that PurchaseSucceededEvent
						// sets to 1 to unlock ad removal.
						if(timer1 >= 2)
						{
							timer1 = 0;
							
							AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							
							if(devicePlatform == PLATFORM_ANDROID)
							{
								if(isInAppBillingSupported)
									IABAndroid.purchaseProduct("content_1_no.ads");
								else
									EtceteraAndroid.showAlert("Service Unavailable", 
										"In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
							}
						}
					}
					else if(touchMoreGamesButton && 
						Application.internetReachability != NetworkReachability.NotReachable)
					{
						// If the list is cached it is shown and re-cached; otherwise caching
						// starts and requestMoreApps lets DidCacheMoreAppsEvent show it when
						// ready. The alternate store variant opens its store page unless extra ads
						// are enabled.
						if(timer2 >= 2)
						{
							timer2 = 0;
							
							AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							
							if(!requestMoreApps)
								requestMoreApps = true;
							
							if(devicePlatform == PLATFORM_ANDROID)
							{
								if(!isSamsungAndroidMarket)
								{
									if(!ChartboostAndroid.hasCachedMoreApps())
										ChartboostAndroid.cacheMoreApps();
									else
									{
										requestMoreApps = false;
										ChartboostAndroid.showMoreApps();
										ChartboostAndroid.cacheMoreApps();
									}
								}
								else
								{
									if(!samsungExtraAds)
										AndroidStoreFacade.OpenAndroidStore("samsungapps://SellerDetail/sellerid0000");
									else
									{
										if(!ChartboostAndroid.hasCachedMoreApps())
											ChartboostAndroid.cacheMoreApps();
										else
										{
											requestMoreApps = false;
											ChartboostAndroid.showMoreApps();
											ChartboostAndroid.cacheMoreApps();
										}
									}
								}
							}
							else if(devicePlatform == PLATFORM_IOS)
							{
							}
						}
					}
					else if(touchSocialGamingButton)
					{
						// timer3 debounces the leaderboard button by 2 s.
						if(timer3 >= 2)
						{
							timer3 = 0;
						
							AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							
							if(devicePlatform == PLATFORM_ANDROID)
								SocialGaming.ShowLeaderboards();
							else if(devicePlatform == PLATFORM_IOS)
								SocialGaming.ShowLeaderboards();
						}
					}
					else if(touchCreditsButton)
					{
						// Starts the outgoing animations; the exit step switches to credits on the
						// next frame, and credits entry waits until the main menu bar's transition
						// has finished.
						gameLogoTransitionScript.StartTransition(TransitionHandler.MOVE_RIGHT_TITLE);
						ranTransitionScript.StartTransition(TransitionHandler.MOVE_LEFT_RAN);
						mainMenubarScript.StartTransition(TransitionHandler.BRING_DW_BAR);
						AudioManager.PlaySoundFX(AudioManager.SWORD_SWOSH);
						
						loopSubState = EXIT_STATE;
						loopNewState = CREDITS_STATE;
					}
					else if(touchHowToButton)
					{
						// Switching hints off marks all entries 2; switching on marks all 0, so
						// every hint shows again. Each entry and "howToOn" are saved. This relies
						// on howToTextsNeededList having been allocated by InitUserData.
						AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
						if(enableHowToPlay == 1)
						{
							enableHowToPlay = 0;
							buttonHowToOffRenderer.gameObject.active = true;
							
							int i = 0;
							for(i = 0; i < howToTextsNeededList.Length; i++)
							{
								howToTextsNeededList[i] = 2;
								PlayerPrefs.SetInt("howTo" + i + "-show", howToTextsNeededList[i]);
							}
						}
						else
						{
							enableHowToPlay = 1;
							buttonHowToOffRenderer.gameObject.active = false;
							
							int i = 0;
							for(i = 0; i < howToTextsNeededList.Length; i++)
							{
								howToTextsNeededList[i] = 0;
								PlayerPrefs.SetInt("howTo" + i + "-show", howToTextsNeededList[i]);
							}
						}
						PlayerPrefs.SetInt("howToOn", enableHowToPlay);
					}
					else if(touchMusicButton)
					{
						// Music is stopped or restarted at once and the choice saved under
						// "musicOn".
						AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
						if(enableMusic == 1)
						{
							enableMusic = 0;
							buttonMusicOffRenderer.gameObject.active = true;
							
							AudioManager.StopMusic();
						}
						else
						{
							enableMusic = 1;
							buttonMusicOffRenderer.gameObject.active = false;
							
							AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
						}
						
						PlayerPrefs.SetInt("musicOn", enableMusic);
					}
					else if(touchSoundButton)
					{
						// Only the flag, the overlay and the "soundOn" preference change here.
						AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
						if(enableSound == 1)
						{
							enableSound = 0;
							buttonSoundOffRenderer.gameObject.active = true;
						}
						else
						{
							enableSound = 1;
							buttonSoundOffRenderer.gameObject.active = false;
						}
						
						PlayerPrefs.SetInt("soundOn", enableSound);
					}
					else if(touchClearButton)
					{
						// Android asks first, and its "Clear" answer reaches ClearUserData through
						// AlertButtonClickedEvent; desktop clears without asking.
						if(timer4 >= 2)
						{
							timer4 = 0;
							AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							if(devicePlatform == PLATFORM_ANDROID) 
								EtceteraAndroid.showAlert("Clear Data", "Do you really want to clear all the game's data?", "Clear", "No");
							else if(devicePlatform == PLATFORM_IOS)
							{
							}
							else if(devicePlatform == PLATFORM_DESKTOP) 
								ClearUserData();
						}
					}
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// The overlay alpha is exactly 0 only on the first exit frame, so the menu state
				// reset runs once; the overlay then darkens at 0.75 per second, about 1.33 s to
				// black.
				if(loopNewState == INGAME_STATE)
				{
					if(bgBlackRenderer.material.color.a == 0)
					{
						timer1 = 2.0f;
						timer2 = 2.0f;
						timer3 = 2.0f;
						timer4 = 2.0f;
						timer5 = 0;
						
						textSliceState = 0;
						
						Color tempColor = textSlice.renderer.material.color;
						tempColor.a = 0;
						textSlice.renderer.material.color = tempColor;
						
						eHandRenderer.enabled = false;
						
						AudioManager.StopMusic();
						
						textLoading.gameObject.active = true;
						textLoading.renderer.enabled = true;
					}
					
					Color tempColor2 = bgBlackRenderer.material.color;
					tempColor2.a += deltaTime * 0.75f;
					bgBlackRenderer.material.color = tempColor2;
				
					if(bgBlackRenderer.material.color.a >= 1.0f)
					{
						Color tempColor = bgBlackRenderer.material.color;
						tempColor.a = 1.0f;
						bgBlackRenderer.material.color = tempColor;
						
						// The logo is destroyed before UnloadMenuAssets clears the prefab
						// reference, and CleanUp runs after the textures are unassigned so they
						// can be released before in-game assets load.
						Destroy(gameLogoSliceScript.gameObject);
						UnloadMenuAssets();
						CleanUp();
						
						LoadInGameAssets();
						
						ranTransitionScript.StartTransition(TransitionHandler.MOVE_LEFT_RAN);
						AudioManager.PlaySoundFX(AudioManager.SWORD_SWOSH);
						
						buttonHowToOffRenderer.gameObject.active = false;
						buttonMusicOffRenderer.gameObject.active = false;
						buttonSoundOffRenderer.gameObject.active = false;
						
						// Creates the banner on the first game, or shows it again if it already
						// exists.
						if(!isContent1Unlocked)
							StartCoroutine(ShowBannerAd(true, 0));
						
						if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
						{
							// Resetting the interval to 0 and the clock to -1 lets the next
							// interstitial call after this game start show an ad regardless of the
							// 100 s gap.
							interstitialShowInterval = 0;
							interstitialTimer = -1;
						}
						
						if(devicePlatform == PLATFORM_ANDROID && !isSamsungAndroidMarket)
							SocialGaming.CheckConnectionToGooglePlus();
						
						loopMainState = INGAME_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
						
						Debug.Log("MAIN_STATE-EXIT_STATE -> INGAME_STATE-ENTER_STATE");
						Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
					}
				}
				else if(loopNewState == CREDITS_STATE)
				{
					// Credits needs no fade, so the state switches on the next frame; the menu
					// timers and hint animation are reset for the return.
					timer1 = 2.0f;
					timer2 = 2.0f;
					timer3 = 2.0f;
					timer4 = 2.0f;
					timer5 = 0;
					
					textSliceState = 0;
					
					Color tempColor = textSlice.renderer.material.color;
					tempColor.a = 0;
					textSlice.renderer.material.color = tempColor;
					
					eHandRenderer.enabled = false;
					
					loopMainState = CREDITS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = MAIN_STATE;
					loopNewState = NONE;
					
					Debug.Log("MAIN_STATE-EXIT_STATE -> CREDITS_STATE-ENTER_STATE");
					Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
				}
			}
		}
		else if(loopMainState == CREDITS_STATE)
		{
			//UI
			bgCloudTopRenderer.material.mainTextureOffset = new Vector2(0, bgCloudTopRenderer.material.mainTextureOffset.y + deltaTime * LevelConfigurator.CAM_X_SPEED * 0.5f);
			bgCloudBottomRenderer.material.mainTextureOffset = new Vector2(0, bgCloudBottomRenderer.material.mainTextureOffset.y + deltaTime * LevelConfigurator.CAM_X_SPEED * 0.25f);
			if(bgCloudTopRenderer.material.mainTextureOffset.y > 1.0f)
				bgCloudTopRenderer.material.mainTextureOffset = new Vector2(0, bgCloudTopRenderer.material.mainTextureOffset.y - 1.0f);
			if(bgCloudBottomRenderer.material.mainTextureOffset.y > 1.0f)
				bgCloudBottomRenderer.material.mainTextureOffset = new Vector2(0, bgCloudBottomRenderer.material.mainTextureOffset.y - 1.0f);
			
			if(loopSubState == ENTER_STATE)
			{
				// Waits for the main menu bar to finish lowering before raising the credits bar.
				if(mainMenubarScript.transitionState == TransitionHandler.NONE)
				{
					creditsMenubarScript.StartTransition(TransitionHandler.BRING_UP_BAR);
					
					ActivateUI();
					
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// Slides the credits up at 0.2 units per second until y reaches 0, 3 s from the
				// -0.6 set on exit, then snaps any overshoot back to 0.
				if(creditsStateInfoTransform.position.y < 0)
				{
					float auxF = creditsStateInfoTransform.position.y + deltaTime * 0.2f; 
					Vector3 auxV = creditsStateInfoTransform.position; 
					auxV.y = auxF; creditsStateInfoTransform.position = auxV;
				}
				else if(creditsStateInfoTransform.position.y != 0)
				{
					float auxF = 0; 
					Vector3 auxV = creditsStateInfoTransform.position; 
					auxV.y = auxF; creditsStateInfoTransform.position = auxV;
				}
				
				// Escape also leaves credits.
				if(touchBackButton || Input.GetKeyDown(KeyCode.Escape))
				{
					creditsMenubarScript.StartTransition(TransitionHandler.BRING_DW_BAR);

					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Putting the credits back at -0.6 makes them slide in again on the next visit.
				float auxF = -0.6f; 
				Vector3 auxV = creditsStateInfoTransform.position; 
				auxV.y = auxF; creditsStateInfoTransform.position = auxV;
				
				loopMainState = MAIN_STATE;
				loopSubState = ENTER_STATE;
				loopPrevState = CREDITS_STATE;
				loopNewState = NONE;
				
				Debug.Log("CREDITS_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE");
				Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
			}
		}
		else if(loopMainState == INGAME_STATE)
		{
			if(loopSubState == ENTER_STATE)
			{
				// First branch: the stage is idle and the character's transition has ended, so the
				// stage is initialized, with true only when coming from the main menu.
				if(StageHandler.stageState == StageHandler.NONE
					&& ranTransitionScript.transitionState == TransitionHandler.NONE)
				{
					if(loopPrevState == MAIN_STATE)
						stageScript.Init(true);
					else
						stageScript.Init(false);
				
					needInGameFadeIn = true;
					
					textLoading.gameObject.active = false;
					textLoading.renderer.enabled = false;
					
					// Counters are written once here; later frames rewrite them only when the
					// values change.
					textLevelCounter.text = "" + StageHandler.currentLevel;
					textScore.text = "" + ScoreHandler.currentScore;
					
					ActivateUI();
					
					// Only the first game after the menu hides the character, drops its texture,
					// collects garbage and starts in-game music.
					if(loopPrevState == MAIN_STATE)
					{
						eRanRenderer.gameObject.active = false;
						eRanRenderer.material.mainTexture = null;
						CleanUp();
						
						AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
						
						if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
							Screen.sleepTimeout = SleepTimeout.NeverSleep;
					}
					
					// Hides the banner after 7 s; ShowBannerAd drops the request if the main state
					// changed during the wait.
					if(!isContent1Unlocked)
						StartCoroutine(ShowBannerAd(false, 7.0f));
					
					loopSubState = UPDATE_STATE;
				}
				else if(StageHandler.stageState == StageHandler.UPDATING)
				{
					// Second branch: the stage is already running, as after resuming from pause,
					// so music, UI and screen-sleep are restored without initializing the stage
					// again.
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
						Screen.sleepTimeout = SleepTimeout.NeverSleep;
					
					AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
					
					ActivateUI();
					
					if(!isContent1Unlocked)
						StartCoroutine(ShowBannerAd(false, 7.0f));
					
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// Fades the overlay out at 1 alpha per second and then disables it; no other
				// request is read until the fade ends.
				if(needInGameFadeIn)
				{
					Color tempColor2 = bgBlackRenderer.material.color;
					tempColor2.a -= deltaTime;
					bgBlackRenderer.material.color = tempColor2;
				
					if(bgBlackRenderer.material.color.a <= 0)
					{
						needInGameFadeIn = false;
						
						bgBlackRenderer.enabled = false;
						
						Color tempColor = bgBlackRenderer.material.color;
						tempColor.a = 0;
						bgBlackRenderer.material.color = tempColor;
					}
				}
				else if(needGameClearState)
				{
					needGameClearState = true;
				
					// A clear request is checked before game over, and both before pause, so at
					// most one exit is chosen per frame.
					loopSubState = EXIT_STATE;
					loopNewState = GAME_CLEAR_STATE;
				}
				else if(needGameOverState || PlayerHandler.playerState == PlayerHandler.ZOMBIE)
				{
					// A zombie player also ends the game; setting the flag stops
					// OnApplicationPause from requesting a pause meanwhile.
					needGameOverState = true;
						
					loopSubState = EXIT_STATE;
					loopNewState = GAMEOVER_STATE;
				}
				else
				{
					// While a how-to pause holds gameInPause, these inputs do nothing, and jump
					// and resume are not read on that frame either.
					if(needGamePauseState || touchPauseButton || Input.GetKeyDown(KeyCode.Escape))
					{
						if(!gameInPause)
						{
							needGamePauseState = true;
							
							AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							AudioManager.PauseMusic();
							
							loopSubState = EXIT_STATE;
							loopNewState = PAUSE_STATE;
						}
					}
					else
					{
						// Jump requests only while the player is alive; the flag is left for
						// PlayerHandler to consume.
						if(touchJumpButton || Input.GetKeyDown(KeyCode.Space))
						{
							if(PlayerHandler.playerState == PlayerHandler.LIVE)
								PlayerHandler.jumpRequest = true;
						}
						
						// Resume ends a how-to pause; needHowToPlayPause starts one by freezing
						// time with Time.timeScale = 0 and swapping the pause button for resume.
						if(touchResumeButton && gameInPause)
						{
							howToManagerScript.Clear();
							
							AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							
							gameInPause = false;
							Time.timeScale = 1.0f;
							buttonResumeRenderer.gameObject.active = false;
							buttonPauseRenderer.gameObject.active = true;
						}
						else if(needHowToPlayPause && !gameInPause)
						{
							howToManagerScript.Init();
							
							gameInPause = true;
							Time.timeScale = 0;
							needHowToPlayPause = false;
							
							buttonResumeRenderer.gameObject.active = true;
							buttonPauseRenderer.gameObject.active = false;
						}
					}
					
					// Compares against the last values kept by StageHandler and ScoreHandler so
					// the text meshes are rewritten only on a change.
					if(StageHandler.currentLevel != StageHandler.lastLevel)
						textLevelCounter.text = "" + StageHandler.currentLevel;
					if(ScoreHandler.currentScore != ScoreHandler.lastScore)
						textScore.text = "" + ScoreHandler.currentScore;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Every exit from play shows the banner again before switching to pause, game over
				// or clear.
				if(!isContent1Unlocked)
					StartCoroutine(ShowBannerAd(true, 0));
				
				if(loopNewState == PAUSE_STATE)
					loopMainState = PAUSE_STATE;
				else if(loopNewState == GAMEOVER_STATE)
				{
					loopMainState = GAMEOVER_STATE;
				}
				else if(loopNewState == GAME_CLEAR_STATE)
					loopMainState = GAME_CLEAR_STATE;
				
				loopSubState = ENTER_STATE;
				loopPrevState = INGAME_STATE;
				loopNewState = NONE;
				
				// Logs the numeric main-state code, not its name.
				Debug.Log("INGAME_STATE-UPDATE_STATE -> " + loopMainState + ":ENTER_STATE");
				Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
			}
		}
		else if(loopMainState == PAUSE_STATE)
		{
			if(loopSubState == ENTER_STATE)
			{
				// Waits for the audio fade started by PauseMusic to end before freezing time.
				// Time.timeScale 0 also makes Time.deltaTime 0, so every deltaTime-driven fade
				// stops until it is restored.
				if(AudioManager.fadeState == AudioManager.NONE)
				{
					gameInPause = true;
					Time.timeScale = 0;
					
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
						Screen.sleepTimeout = SleepTimeout.SystemSetting;
					
					ActivateUI();
					
					// A half-transparent black overlay dims the frozen game.
					bgBlackRenderer.enabled = true;
					Color tempColor = bgBlackRenderer.material.color;
					tempColor.a = 0.50f;
					bgBlackRenderer.material.color = tempColor;
					
					stageScript.CleanUp();
					
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				if(touchResumeButton || Input.GetKeyDown(KeyCode.Escape))
				{	
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
							
					loopSubState = EXIT_STATE;
					loopNewState = INGAME_STATE;
				}
				else if(touchMenuButton)
				{	
					// The restored time scale lets the deltaTime-driven fade to black in the exit
					// step advance.
					Time.timeScale = 1; //Appear by default on the Main Menu
					stageScript.Clear();
					
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
					
					textLoading.gameObject.active = true;
					textLoading.renderer.enabled = true;
					
					buttonMenuRenderer.gameObject.active = false;
					buttonResumeRenderer.gameObject.active = false;
					textPause.gameObject.active = false;
					
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Resuming restores time, removes the overlay and enters play, where the
				// stage-running branch of the in-game entry applies.
				if(loopNewState == INGAME_STATE)
				{
					needGamePauseState = false;
					gameInPause = false;
					Time.timeScale = 1;
					bgBlackRenderer.enabled = false;
					Color tempColor = bgBlackRenderer.material.color;
					tempColor.a = 0;
					bgBlackRenderer.material.color = tempColor;
					
					loopMainState = INGAME_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = PAUSE_STATE;
					loopNewState = NONE;
					
					Debug.Log("PAUSE_STATE-EXIT_STATE -> INGAME_STATE-ENTER_STATE");
					Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
				}
				else if(loopNewState == MAIN_STATE)
				{
					// Fades from 0.5 to black at 1 per second (0.5 s), then tears down the stage
					// and in-game assets and loads menu assets; menu entry then sees alpha exactly
					// 1.
					Color tempColor = bgBlackRenderer.material.color;
					tempColor.a += deltaTime;
					bgBlackRenderer.material.color = tempColor;
				
					if(bgBlackRenderer.material.color.a >= 1.0f)
					{
						needGamePauseState = false;
						gameInPause = false;
						
						Color tempColor2 = bgBlackRenderer.material.color;
						tempColor2.a = 1;
						bgBlackRenderer.material.color = tempColor2;
						
						stageScript.ClearFinal(true);
						UnloadInGameAssets();
						CleanUp();
						
						LoadMenuAssets();
						
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = PAUSE_STATE;
						loopNewState = NONE;
						
						Debug.Log("PAUSE_STATE-EXIT_STATE ->" + loopMainState + "-ENTER_STATE");
						Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
					}
				}
			}
		}
		else if(loopMainState == GAMEOVER_STATE)
		{
			// Game over enters at once without waiting for audio and keeps time running; the
			// starting level is saved for the next run.
			if(loopSubState == ENTER_STATE)
			{
				gameInPause = true;
				
				ActivateUI();
				
				if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
					Screen.sleepTimeout = SleepTimeout.SystemSetting;
				
				bgBlackRenderer.enabled = true;
				Color tempColor = bgBlackRenderer.material.color;
				tempColor.a = 0.50f;
				bgBlackRenderer.material.color = tempColor;
				
				stageScript.CleanUp();
				stageScript.SaveStartingLevel();
				
				timer1 = 0;
				
				// Tries a Chartboost interstitial paced with the in-game frequency. With frequency
				// 2 after one has shown, the next two calls only count (1 to 2, then 3, which
				// resets to 0), and later calls still need 100 s since the last one.
				if(devicePlatform == PLATFORM_ANDROID)
				{
					if(!isContent1Unlocked
						&& Application.internetReachability != NetworkReachability.NotReachable)
					{
						if(!isSamsungAndroidMarket || samsungExtraAds)
							ShowExtraInterstitialAd(CHARTBOOST, INTERSTITIAL_INGAME_FREQUENCY);
					}
				}
				else if(devicePlatform == PLATFORM_IOS
					&& Application.internetReachability != NetworkReachability.NotReachable)
					ShowExtraInterstitialAd(CHARTBOOST, INTERSTITIAL_INGAME_FREQUENCY);
				
				loopSubState = UPDATE_STATE;
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// On this screen resume and Escape mean retry; both paths hide the buttons, show
				// loading and clear the stage before fading.
				if(touchResumeButton || Input.GetKeyDown(KeyCode.Escape))
				{
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
					
					textLoading.gameObject.active = true;
					textLoading.renderer.enabled = true;
							
					buttonMenuRenderer.gameObject.active = false;
					buttonResumeRenderer.gameObject.active = false;
					textRetry.gameObject.active = false;
							
					stageScript.Clear();
							
					loopSubState = EXIT_STATE;
					loopNewState = INGAME_STATE;
				}
				else if(touchMenuButton)
				{
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
					
					textLoading.gameObject.active = true;
					textLoading.renderer.enabled = true;
					
					buttonMenuRenderer.gameObject.active = false;
					buttonResumeRenderer.gameObject.active = false;
					textRetry.gameObject.active = false;
					
					stageScript.Clear();
					
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Fades from 0.5 to black at 1 per second; both targets wait for full black.
				if(bgBlackRenderer.material.color.a < 1.0f)
				{
					Color tempColor2 = bgBlackRenderer.material.color;
					tempColor2.a += deltaTime;
					bgBlackRenderer.material.color = tempColor2;
				}
			
				if(loopNewState == INGAME_STATE)
				{
					if(bgBlackRenderer.material.color.a >= 1.0f)
					{
						// Retry: timer1 is still 0 from entry on the first black frame, so the
						// stage is cleared once; timer1 then grows by deltaTime, and after more
						// than 3 s of black play restarts.
						if(timer1 == 0)
						{
							needGameOverState = false;
							gameInPause = false;
							
							Color tempColor3 = bgBlackRenderer.material.color;
							tempColor3.a = 1;
							bgBlackRenderer.material.color = tempColor3;
							
							stageScript.ClearFinal(false);
							CleanUp();
						}
						else if(timer1 > 3)
						{
							timer1 = 0;
							
							loopMainState = INGAME_STATE;
							loopSubState = ENTER_STATE;
							loopPrevState = GAMEOVER_STATE;
							loopNewState = NONE;
							
							Debug.Log("GAMEOVER_STATE-EXIT_STATE -> INGAME_STATE-ENTER_STATE");
							Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
						}
						
						timer1 += deltaTime;
					}
				}
				else if(loopNewState == MAIN_STATE)
				{
					// To the menu: same teardown as from pause, with ClearFinal(true) and in-game
					// assets unloaded.
					if(bgBlackRenderer.material.color.a >= 1.0f)
					{
						needGameOverState = false;
						gameInPause = false;
						
						Color tempColor = bgBlackRenderer.material.color;
						tempColor.a = 1;
						bgBlackRenderer.material.color = tempColor;
						
						stageScript.ClearFinal(true);
						UnloadInGameAssets();
						CleanUp();
						
						LoadMenuAssets();
	
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
						
						Debug.Log("GAMEOVER_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE");
						Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
					}
				}
			}
		}
		else if(loopMainState == GAME_CLEAR_STATE)
		{
			if(loopSubState == ENTER_STATE)
			{
				if(AudioManager.fadeState == AudioManager.NONE) //end of ingame music fade
				{
					gameInPause = true; //stop the player character
					if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
						Screen.sleepTimeout = SleepTimeout.SystemSetting;
					
					ActivateUI();
					
					// Centers the menu button for this screen; the exit step puts it back at
					// defaultMenuButtonPos.
					Vector3 auxV = buttonMenuTransform.localPosition; 
					auxV.x = 0; buttonMenuTransform.localPosition = auxV;
					
					// The reward line is set only when the saved bonus is the game-clear bonus.
					if(StageHandler.startBonus == StageHandler.GAME_CLEAR_BONUS)
						textReward.text = "Start Score: 25.000 pts";
					
					// A darker 0.75 overlay than the pause screen.
					bgBlackRenderer.enabled = true;
					Color tempColor = bgBlackRenderer.material.color;
					tempColor.a = 0.75f;
					bgBlackRenderer.material.color = tempColor;
				
					stageScript.CleanUp();
					stageScript.SaveStartingLevel();
					
					loopSubState = UPDATE_STATE;
				}
			}
			else if(loopSubState == UPDATE_STATE)
			{
				// Raises the info panel at 0.2 units per second until y reaches -0.075 (2.625 s
				// from the -0.6 set on exit), then snaps it and activates the menu button.
				if(gameClearStateInfoTransform.localPosition.y < -0.075f)
				{ 
					Vector3 auxV = gameClearStateInfoTransform.localPosition;
					float auxF1 = gameClearStateInfoTransform.localPosition.y + deltaTime * 0.2f; 
					auxV.y = auxF1; gameClearStateInfoTransform.localPosition = auxV;
				}
				else if(gameClearStateInfoTransform.localPosition.y != -0.075f)
				{
					float auxF1 = -0.075f;
					Vector3 auxV = gameClearStateInfoTransform.localPosition;
					auxV.y = auxF1; gameClearStateInfoTransform.localPosition = auxV;
					
					buttonMenuRenderer.gameObject.active = true;
				}
				
				// Hides the panel and button and shows loading before the fade; Time.timeScale is
				// reset as in the pause menu path.
				if(touchMenuButton)
				{
					Time.timeScale = 1; //Appear by default on the Main Menu
					stageScript.Clear();
					
					AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_PRESSED);
					
					textLoading.gameObject.active = true;
					textLoading.renderer.enabled = true;
					
					buttonMenuRenderer.gameObject.active = false;
					gameClearStateInfoTransform.gameObject.SetActiveRecursively(false);
					
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if(loopSubState == EXIT_STATE)
			{
				// Fades to black at 1 per second from 0.75, about 0.25 s, then resets the panel
				// and menu button and runs the same menu teardown as the other exits.
				Color tempColor = bgBlackRenderer.material.color;
				tempColor.a += deltaTime;
				bgBlackRenderer.material.color = tempColor;
			
				if(bgBlackRenderer.material.color.a >= 1.0f)
				{
					Vector3 auxV = gameClearStateInfoTransform.localPosition;
					float auxF1 = -0.6f;
					auxV.y = auxF1; gameClearStateInfoTransform.localPosition = auxV;
				
					needGameClearState = false;
					gameInPause = false;
					
					Color tempColor2 = bgBlackRenderer.material.color;
					tempColor2.a = 1;
					bgBlackRenderer.material.color = tempColor2;
					
					Vector3 auxV2 = buttonMenuTransform.localPosition;
					float auxF2 = defaultMenuButtonPos.x;
					auxV2.x = auxF2; buttonMenuTransform.localPosition = auxV2;
					
					stageScript.ClearFinal(true);
					UnloadInGameAssets();
					CleanUp();
					
					LoadMenuAssets();

					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = GAME_CLEAR_STATE;
					loopNewState = NONE;
					
					Debug.Log("GAME_CLEAR_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE");
					Debug.Log("(Memory Allocated: " + GC.GetTotalMemory(true) / 1048576f + "MB)");
				}
			}
		}
	}
	
	/// <summary>
	/// Backgrounding the app during live play becomes a pause request handled by the next Update,
	/// unless play is already halted or another exit is pending.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		if(loopMainState == INGAME_STATE && loopSubState == UPDATE_STATE && !gameInPause)
		{
			if(pause && !needGameOverState && !needGameClearState && !needGamePauseState)
				needGamePauseState = true;
		}
	}
	
	public virtual void OnApplicationQuit()
	{
		if(devicePlatform == PLATFORM_ANDROID)
			return;
		else if(devicePlatform == PLATFORM_IOS)
		{
		}
	}
	
	/// <summary>
	/// Releases assets no longer referenced, then collects managed garbage; callers first unassign
	/// textures so this can free them.
	/// </summary>
	public virtual void CleanUp()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	/// <summary>
	/// Off Android, a scene object named IABAndroidManager is destroyed if present; then the social
	/// gaming cleanup runs and memory is collected.
	/// </summary>
	private void UnloadUnusedGameAssets() //for every game start 
	{
		GameObject iABManagerInstance = null;
		if(devicePlatform == PLATFORM_ANDROID)
		{
		}
		else if(devicePlatform == PLATFORM_IOS)
		{
			iABManagerInstance = GameObject.Find("IABAndroidManager");
			if(iABManagerInstance != null)
				Destroy(iABManagerInstance);
		}
		else
		{
			iABManagerInstance = GameObject.Find("IABAndroidManager");
			if(iABManagerInstance != null)
				Destroy(iABManagerInstance);
		}
		
		SocialGaming.UnloadUnusedGameAssets();
		
		CleanUp();
	}
	
	private void LoadMenuAssets()
	{
		// Both parallax layers share one texture and both cloud layers another.
		Texture2D texBgStatic = (Texture2D) Resources.Load("Texture/InGame_Backgrounds/sky_BG_1024");
		Texture2D texBgParallax01 = (Texture2D) Resources.Load("Texture/InGame_Backgrounds/sky_FG_1024");
		Texture2D texBgParallax02 = texBgParallax01;
		Texture2D texBgCloudTop = (Texture2D) Resources.Load("Texture/InGame_Backgrounds/clouds_tex_1024");
		Texture2D texBgCloudBottom = texBgCloudTop;
		
		Texture2D texHand = (Texture2D) Resources.Load("Texture/Menu_UI/hand_256");
		Texture2D texZantetsu = (Texture2D) Resources.Load("Texture/Menu_UI/zantetsu_512");
		Texture2D texRan = (Texture2D) Resources.Load("Texture/Menu_UI/presentation_Ran_512");
		// Desktop uses the same leaderboard button art as Android.
		Texture2D texSocialGaming = null;
		if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
				texSocialGaming = (Texture2D) Resources.Load("Texture/Menu_UI/button_play_games_256");
		else if(devicePlatform == PLATFORM_IOS)
				texSocialGaming = (Texture2D) Resources.Load("Texture/Menu_UI/button_game_center_256");
			
		Texture2D texMoreGames = (Texture2D) Resources.Load("Texture/Menu_UI/button_mg_256");
		Texture2D texCredits = (Texture2D) Resources.Load("Texture/Menu_UI/button_credits_256");
		// The quit texture is loaded only on Android and the purchase texture only off iOS,
		// matching the checks at assignment and in UnloadMenuAssets.
		Texture2D texQuit = null;
		if(devicePlatform == PLATFORM_ANDROID)
			texQuit = (Texture2D) Resources.Load("Texture/Menu_UI/button_quit_256");
		Texture2D texPurchase = null;
		if(devicePlatform != PLATFORM_IOS)
			texPurchase = (Texture2D) Resources.Load("Texture/Menu_UI/remove_ads_button_512");
		Texture2D texBack = (Texture2D) Resources.Load("Texture/Menu_UI/button_back_256");
		Texture2D texClear = (Texture2D) Resources.Load("Texture/Menu_UI/button_clear_256");
		Texture2D texMusic = (Texture2D) Resources.Load("Texture/Menu_UI/button_music_256");
		Texture2D texSound = (Texture2D) Resources.Load("Texture/Menu_UI/button_sound_256");
		Texture2D texHowTo = (Texture2D) Resources.Load("Texture/Menu_UI/button_tutorial_256");
		Texture2D texOff = (Texture2D) Resources.Load("Texture/Menu_UI/button_off_256");
		
		bgStaticRenderer.material.mainTexture = texBgStatic;
		bgParallax01Renderer.material.mainTexture = texBgParallax01;
		bgParallax02Renderer.material.mainTexture = texBgParallax02;
		bgCloudTopRenderer.material.mainTexture = texBgCloudTop;
		bgCloudBottomRenderer.material.mainTexture = texBgCloudBottom;
		eHandRenderer.material.mainTexture = texHand;
		eZantetsuRenderer.material.mainTexture = texZantetsu;
		eRanRenderer.material.mainTexture = texRan;
		buttonSocialGamingRenderer.material.mainTexture = texSocialGaming;
		buttonMoreGamesRenderer.material.mainTexture = texMoreGames;
		buttonCreditsRenderer.material.mainTexture = texCredits;
		if(devicePlatform == PLATFORM_ANDROID)
			buttonQuitRenderer.material.mainTexture = texQuit;
		if(devicePlatform != PLATFORM_IOS)
			buttonPurchaseRenderer.material.mainTexture = texPurchase;
		buttonBackRenderer.material.mainTexture = texBack;
		buttonClearRenderer.material.mainTexture = texClear;
		buttonMusicRenderer.material.mainTexture = texMusic;
		buttonSoundRenderer.material.mainTexture = texSound;
		buttonHowToRenderer.material.mainTexture = texHowTo;
		buttonHowToOffRenderer.material.mainTexture = texOff;
		buttonMusicOffRenderer.material.mainTexture = texOff;
		buttonSoundOffRenderer.material.mainTexture = texOff;
		
		AudioManager.LoadMenuAssets();
		
		// The logo prefab is kept as a transform so main-menu entry can instantiate it at its own
		// position and rotation.
		GameObject gameLogoObject = (GameObject) Resources.Load("Prefab/GameLogo");
		gameLogoPrefab = gameLogoObject.transform;
	}
	
	/// <summary>
	/// Loaded on each move from menu to game and released by UnloadInGameAssets on the way back;
	/// audio and hint assets follow the same pairing.
	/// </summary>
	private void LoadInGameAssets()
	{
		Texture2D texButtonMenu = (Texture2D) Resources.Load("Texture/InGame_UI/button_menu_256");
		Texture2D texButtonPause = (Texture2D) Resources.Load("Texture/InGame_UI/button_pause_256");
		Texture2D texButtonResume = (Texture2D) Resources.Load("Texture/InGame_UI/button_resume_256");
		Texture2D texButtonJump = (Texture2D) Resources.Load("Texture/InGame_UI/jump-button_256");
		
		buttonMenuRenderer.material.mainTexture = texButtonMenu;
		buttonPauseRenderer.material.mainTexture = texButtonPause;
		buttonResumeRenderer.material.mainTexture = texButtonResume;
		buttonJumpRenderer.material.mainTexture = texButtonJump;
		
		AudioManager.LoadInGameAssets();
		howToManagerScript.LoadInGameAssets();
	}
	
	/// <summary>
	/// Clears the menu texture references so CleanUp can release them. The character texture is not
	/// cleared here; in-game entry clears it once the character's exit transition has finished.
	/// </summary>
	private void UnloadMenuAssets()
	{
		bgStaticRenderer.material.mainTexture = null;
		bgParallax01Renderer.material.mainTexture = null;
		bgParallax02Renderer.material.mainTexture = null;
		bgCloudTopRenderer.material.mainTexture = null;
		bgCloudBottomRenderer.material.mainTexture = null;
		eHandRenderer.material.mainTexture = null;
		eZantetsuRenderer.material.mainTexture = null;
		buttonSocialGamingRenderer.material.mainTexture = null;
		buttonMoreGamesRenderer.material.mainTexture = null;
		buttonCreditsRenderer.material.mainTexture = null;
		if(devicePlatform == PLATFORM_ANDROID)
			buttonQuitRenderer.material.mainTexture = null;
		if(devicePlatform != PLATFORM_IOS)
			buttonPurchaseRenderer.material.mainTexture = null;
		buttonBackRenderer.material.mainTexture = null;
		buttonClearRenderer.material.mainTexture = null;
		buttonHowToRenderer.material.mainTexture = null;
		buttonMusicRenderer.material.mainTexture = null;
		buttonSoundRenderer.material.mainTexture = null;
		buttonHowToOffRenderer.material.mainTexture = null;
		buttonMusicOffRenderer.material.mainTexture = null;
		buttonSoundOffRenderer.material.mainTexture = null;
		
		gameLogoPrefab = null;
		
		AudioManager.UnloadMenuAssets();
	}
	
	/// <summary>
	/// Mirrors LoadInGameAssets and runs before CleanUp on every path back to the menu.
	/// </summary>
	private void UnloadInGameAssets()
	{
		buttonMenuRenderer.material.mainTexture = null;
		buttonResumeRenderer.material.mainTexture = null;
		buttonPauseRenderer.material.mainTexture = null;
		buttonJumpRenderer.material.mainTexture = null;
		
		AudioManager.UnloadInGameAssets();
		howToManagerScript.UnloadInGameAssets();
	}
	
	/// <summary>
	/// Two passes: activate the objects of loopMainState, then deactivate those of loopPrevState.
	/// Callers update both fields first, so it must run after a transition is recorded.
	/// </summary>
	private void ActivateUI()
	{
		if(loopMainState == SPLASH_STATE)
		{
			eLANBEVIALogoRenderer.gameObject.active = true;
			bgBlackRenderer.gameObject.active = true;
			
			// The object is active but its renderer is off, the first-frame marker that the splash
			// entry checks.
			eLANBEVIALogoRenderer.enabled = false;
		}	
		else if(loopMainState == MAIN_STATE)
		{
			bgStaticRenderer.gameObject.active = true;
			bgParallax01Renderer.gameObject.active = true;
			bgParallax02Renderer.gameObject.active = true;
			bgCloudTopRenderer.gameObject.active = true;
			bgCloudBottomRenderer.gameObject.active = true;
			eHandRenderer.gameObject.active = true;
			eZantetsuRenderer.gameObject.active = true;
			eRanRenderer.gameObject.active = true;
			buttonMoreGamesRenderer.gameObject.active = true;
			// The leaderboard button is hidden only in the alternate store variant when
			// samsungSocialGaming is false.
			if(!isSamsungAndroidMarket || samsungSocialGaming)
				buttonSocialGamingRenderer.gameObject.active = true;
			else
				buttonSocialGamingRenderer.gameObject.active = false;
			buttonCreditsRenderer.gameObject.active = true;
			if(devicePlatform == PLATFORM_ANDROID)
				buttonQuitRenderer.gameObject.active = true;
			else
				buttonQuitRenderer.gameObject.active = false;
			// The purchase button shows only on Android in the default store variant.
			if(devicePlatform == PLATFORM_ANDROID && !isSamsungAndroidMarket)
				buttonPurchaseRenderer.gameObject.active = true;
			else
				buttonPurchaseRenderer.gameObject.active = false;
			buttonClearRenderer.gameObject.active = true;
			buttonHowToRenderer.gameObject.active = true;
			buttonMusicRenderer.gameObject.active = true;
			buttonSoundRenderer.gameObject.active = true;
			textSlice.gameObject.active = true;

			buttonBackRenderer.gameObject.active = true;
			textGameVersion.gameObject.active = true;
			// The back button and the credits info are activated with the menu so the credits can
			// slide in later; the credits case activates nothing.
			creditsStateInfoTransform.gameObject.SetActiveRecursively(true);
		}
		else if(loopMainState == CREDITS_STATE)
		{
		}
		else if(loopMainState == INGAME_STATE)
		{
			buttonPauseRenderer.gameObject.active = true;
			buttonJumpRenderer.gameObject.active = true;
			textScore.gameObject.active = true;
			textLevel.gameObject.active = true;
			textLevelCounter.gameObject.active = true;
		}
		else if(loopMainState == PAUSE_STATE)
		{
			buttonMenuRenderer.gameObject.active = true;
			buttonResumeRenderer.gameObject.active = true;
			textPause.gameObject.active = true;
		}
		else if(loopMainState == GAMEOVER_STATE)
		{
			buttonMenuRenderer.gameObject.active = true;
			buttonResumeRenderer.gameObject.active = true;
			textRetry.gameObject.active = true;
		}
		else if(loopMainState == GAME_CLEAR_STATE)
		{
			gameClearStateInfoTransform.gameObject.SetActiveRecursively(true);
		}
		
		if(loopPrevState == SPLASH_STATE)
		{
			// The splash exit destroys the logo, so the reference may already compare equal to
			// null here.
			if(eLANBEVIALogoRenderer != null)
				eLANBEVIALogoRenderer.gameObject.active = false;
		}
		else if(loopPrevState == MAIN_STATE && loopMainState != CREDITS_STATE)
		{
			// Leaving the menu for play hides the menu set; the character stays active so its exit
			// animation can play, and in-game entry hides it.
			bgStaticRenderer.gameObject.active = false;
			bgParallax01Renderer.gameObject.active = false;
			bgParallax02Renderer.gameObject.active = false;
			bgCloudTopRenderer.gameObject.active = false;
			bgCloudBottomRenderer.gameObject.active = false;
			eHandRenderer.gameObject.active = false;
			eZantetsuRenderer.gameObject.active = false;
			textSlice.gameObject.active = false;
			buttonMoreGamesRenderer.gameObject.active = false;
			buttonSocialGamingRenderer.gameObject.active = false;
			buttonCreditsRenderer.gameObject.active = false;
			buttonQuitRenderer.gameObject.active = false;
			buttonPurchaseRenderer.gameObject.active = false;
			buttonClearRenderer.gameObject.active = false;
			buttonHowToRenderer.gameObject.active = false;
			buttonMusicRenderer.gameObject.active = false;
			buttonSoundRenderer.gameObject.active = false;
			buttonBackRenderer.gameObject.active = false;
			textGameVersion.gameObject.active = false;
			creditsStateInfoTransform.gameObject.SetActiveRecursively(false);
		}
		else if(loopPrevState == MAIN_STATE && loopMainState == CREDITS_STATE)
		{
			// Entering credits keeps the menu objects and hides only the purchase button.
			buttonPurchaseRenderer.gameObject.active = false;
		}
		else if(loopPrevState == CREDITS_STATE)
		{
		}
		else if(loopPrevState == INGAME_STATE)
		{
			// Hides the in-game HUD when going to pause, game over or clear.
			buttonPauseRenderer.gameObject.active = false;
			buttonJumpRenderer.gameObject.active = false;
			textScore.gameObject.active = false;
			textLevel.gameObject.active = false;
			textLevelCounter.gameObject.active = false;
		}
		else if(loopPrevState == PAUSE_STATE)
		{
			buttonMenuRenderer.gameObject.active = false;
			buttonResumeRenderer.gameObject.active = false;
			textPause.gameObject.active = false;
		}
		else if(loopPrevState == GAMEOVER_STATE)
		{
			buttonMenuRenderer.gameObject.active = false;
			buttonResumeRenderer.gameObject.active = false;
			textRetry.gameObject.active = false;
		}
		else if(loopMainState == GAME_CLEAR_STATE)
		{
		}
	}
	
	/// <summary>
	/// The first launch writes the ad-removal default for this platform, so SetInAppData needs
	/// devicePlatform set beforehand.
	/// </summary>
	private void InitUserData()
	{
		if(PlayerPrefs.GetInt("first_launch", 0) == 0)
		{
			PlayerPrefs.SetInt("first_launch", 1);
			SetInAppData();
		}
		
		enableHowToPlay = PlayerPrefs.GetInt("howToOn", 1);
		enableMusic = PlayerPrefs.GetInt("musicOn", 1);
		enableSound = PlayerPrefs.GetInt("soundOn", 1);
		
		// Saved progression seeds the stage, with level 1, the bamboo forest stage and zeros as
		// defaults.
		StageHandler.startLevel = PlayerPrefs.GetInt("startingLevel", 1);
		StageHandler.startStage = PlayerPrefs.GetInt("startingStage", StageHandler.STAGE_BAMBOO_FOREST);
		StageHandler.startScore = PlayerPrefs.GetInt("startingScore", 0);
		StageHandler.startBonus = PlayerPrefs.GetInt("startingBonus", 0);
		StageHandler.startCoins = PlayerPrefs.GetInt("startingCoins", 0);
		StageHandler.startKills = PlayerPrefs.GetInt("startingKills", 0);
		
		int i = 0;
		bool howToLoad = true;
		
		// Example: if all 15 stored values are 2, howToLoad stays true and hints start off; any
		// entry stored as 0 or 1 becomes 0, and "howToOn" decides instead.
		howToTextsNeededList = new int[HOW_TO_COUNT];
		for(i = 0; i < howToTextsNeededList.Length; i++)
		{
			howToTextsNeededList[i] = PlayerPrefs.GetInt("howTo" + i + "-show", 0);
			if(howToTextsNeededList[i] == 1)
				howToTextsNeededList[i] = 0;
			
			if(howToTextsNeededList[i] == 0)
				howToLoad = false;
		}
		
		if(howToLoad)
		{
			enableHowToPlay = 0;
			PlayerPrefs.SetInt("howToOn", enableHowToPlay);
		}
		
		// Any nonzero stored value counts as unlocked.
		if(PlayerPrefs.GetInt("content_1_no.ads", 0) == 0)
			isContent1Unlocked = false;
		else
			isContent1Unlocked = true;
		
		// Writes the first-launch and how-to changes to disk right away.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// first_launch and the startingBonus, startingCoins and startingKills values read before
	/// DeleteAll are written back, and the ad-removal default is restored per platform.
	/// </summary>
	private void ClearUserData()
	{
		int first_launch = PlayerPrefs.GetInt("first_launch", 0);
		int startingBonus = PlayerPrefs.GetInt("startingBonus", 0);
		int startingCoins = PlayerPrefs.GetInt("startingCoins", 0);
		int startingKills = PlayerPrefs.GetInt("startingKills", 0);
		
		PlayerPrefs.DeleteAll();
		
		SetInAppData();
		PlayerPrefs.SetInt("first_launch", first_launch);
		PlayerPrefs.SetInt("startingScore", startingBonus);
		PlayerPrefs.SetInt("startingBonus", startingBonus);
		PlayerPrefs.SetInt("startingCoins", startingCoins);
		PlayerPrefs.SetInt("startingKills", startingKills);
		
		// Reloads the static settings from the wiped preferences; with no how-to keys left, every
		// entry reads 0, so hints and the other settings come back on.
		InitUserData();
		
		SocialGaming.ClearSocialGamingData();
		
		if(devicePlatform == PLATFORM_ANDROID)
			EtceteraAndroid.resetAskForReview();
		else if(devicePlatform == PLATFORM_IOS)
		{
		}
		
		// Overlays are only hidden here, since after the wipe each setting reads back as 1.
		if(enableHowToPlay == 1) 
			buttonHowToOffRenderer.gameObject.active = false;
		if(enableMusic == 1) 
			buttonMusicOffRenderer.gameObject.active = false;
		if(enableSound == 1) 
			buttonSoundOffRenderer.gameObject.active = false;
		
		if(enableMusic == 1) 
			AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
		if(enableSound == 1) 
			AudioManager.PlaySoundFX(AudioManager.UI_CLEAR_DATA);
	}
	
	/// <summary>
	/// Android starts with ad removal locked (0); iOS and desktop store 1, so every
	/// isContent1Unlocked check treats them as unlocked.
	/// </summary>
	private void SetInAppData()
	{
		if(devicePlatform == PLATFORM_ANDROID)
			PlayerPrefs.SetInt("content_1_no.ads", 0);
		else if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_DESKTOP)
			PlayerPrefs.SetInt("content_1_no.ads", 1);
	}
	
	/// <summary>
	/// currentTrueScreenAR is the real ratio divided by its bucket. For example, 1024x600 gives
	/// 1.7067 / 1.70 ≈ 1.004, so backgrounds grow by 0.4%; an exact bucket ratio gives 1.
	/// </summary>
	private void AdjustToCurrentScreen()
	{
		float scaleCorrection = 0;
	
		float currentScreenAR = xWidth / yHeight;
		float currentTrueScreenAR = currentScreenAR / deviceScreenAR;
		
		if(deviceScreenAR == SCREEN_AR_3_2)
		{
			// This test equals currentTrueScreenAR >= 1: in the 3:2 and 4:3 buckets a screen
			// narrower than the bucket keeps scale 1, while the other buckets scale even below 1.
			if((70 * currentTrueScreenAR) >= 70)
				scaleCorrection = currentTrueScreenAR;
			else
				scaleCorrection = 1.0f;
			
			bgStaticRenderer.transform.localScale = new Vector3(70 * scaleCorrection, 70 * scaleCorrection, 1*scaleCorrection);
			bgCloudTopRenderer.transform.localScale = new Vector3(230 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgCloudBottomRenderer.transform.localScale = new Vector3(230 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgParallax01Renderer.transform.localScale = new Vector3(80 * scaleCorrection, 40 * scaleCorrection, 1*scaleCorrection);
			bgParallax02Renderer.transform.localScale = new Vector3(240 * scaleCorrection, 60 * scaleCorrection, 1*scaleCorrection);
			
			float auxF1 = -0.005f; Vector3 auxVBG1 = bgStaticRenderer.transform.position; auxVBG1.y = auxF1; bgStaticRenderer.transform.position = auxVBG1;
			float auxF2 = 0.90f; Vector3 auxVBG2 = bgCloudTopRenderer.transform.position; auxVBG2.y = auxF2; bgCloudTopRenderer.transform.position = auxVBG2;
			float auxF3 = -0.11f; Vector3 auxVBG3 = bgCloudBottomRenderer.transform.position; auxVBG3.y = auxF3; bgCloudBottomRenderer.transform.position = auxVBG3;
			float auxF4 = 0.01f; Vector3 auxVBG4 = bgParallax01Renderer.transform.position; auxVBG4.y = auxF4; bgParallax01Renderer.transform.position = auxVBG4;
			float auxF5 = 0.09f; Vector3 auxVBG5 = bgParallax02Renderer.transform.position; auxVBG5.y = auxF5; bgParallax02Renderer.transform.position = auxVBG5;
			float auxF6 = -0.925f; Vector3 auxVBG6 = eRanRenderer.transform.position; auxVBG6.x = auxF6; eRanRenderer.transform.position = auxVBG6;
			
			// Android has the extra quit button at the far left, so the clear, more-games and
			// leaderboard buttons shift one slot right.
			if(devicePlatform == PLATFORM_ANDROID)
			{
				float auxF9 = -0.39f; Vector3 auxVBG9 = buttonQuitRenderer.transform.position; auxVBG9.x = auxF9; buttonQuitRenderer.transform.position = auxVBG9;
				float auxF11 = -0.30f; Vector3 auxVBG11 = buttonClearRenderer.transform.position; auxVBG11.x = auxF11; buttonClearRenderer.transform.position = auxVBG11;
				float auxF7 = -0.21f; Vector3 auxVBG7 = buttonMoreGamesRenderer.transform.position; auxVBG7.x = auxF7; buttonMoreGamesRenderer.transform.position = auxVBG7;
				float auxF8 = -0.12f; Vector3 auxVBG8 = buttonSocialGamingRenderer.transform.position; auxVBG8.x = auxF8; buttonSocialGamingRenderer.transform.position = auxVBG8;
			}
			else
			{
				float auxF11 = -0.39f; Vector3 auxVBG11 = buttonClearRenderer.transform.position; auxVBG11.x = auxF11; buttonClearRenderer.transform.position = auxVBG11;
				float auxF7 = -0.30f; Vector3 auxVBG7 = buttonMoreGamesRenderer.transform.position; auxVBG7.x = auxF7; buttonMoreGamesRenderer.transform.position = auxVBG7;
				float auxF8 = -0.21f; Vector3 auxVBG8 = buttonSocialGamingRenderer.transform.position; auxVBG8.x = auxF8; buttonSocialGamingRenderer.transform.position = auxVBG8;	
			}
			
			float auxF14 = 0.12f; Vector3 auxVBG14 = buttonSoundRenderer.transform.position; auxVBG14.x = auxF14; buttonSoundRenderer.transform.position = auxVBG14;
			float auxF10 = 0.21f; Vector3 auxVBG10 = buttonMusicRenderer.transform.position; auxVBG10.x = auxF10; buttonMusicRenderer.transform.position = auxVBG10;
			float auxF13 = 0.30f; Vector3 auxVBG13 = buttonHowToRenderer.transform.position; auxVBG13.x = auxF13; buttonHowToRenderer.transform.position = auxVBG13;
			float auxF12 = 0.39f; Vector3 auxVBG12 = buttonCreditsRenderer.transform.position; auxVBG12.x = auxF12; buttonCreditsRenderer.transform.position = auxVBG12;
			
			// The "off" overlays copy the x of their buttons, so they must be placed after those
			// buttons.
			float auxF1A = buttonHowToRenderer.transform.position.x; Vector3 auxVBG1A = buttonHowToOffRenderer.transform.position; auxVBG1A.x = auxF1A; buttonHowToOffRenderer.transform.position = auxVBG1A;
			float auxF1B = buttonMusicRenderer.transform.position.x; Vector3 auxVBG1B = buttonMusicOffRenderer.transform.position; auxVBG1B.x = auxF1B; buttonMusicOffRenderer.transform.position = auxVBG1B;
			float auxF1C = buttonSoundRenderer.transform.position.x; Vector3 auxVBG1C = buttonSoundOffRenderer.transform.position; auxVBG1C.x = auxF1C; buttonSoundOffRenderer.transform.position = auxVBG1C;
			
			float auxF15 = 0.39f; Vector3 auxVBG15 = buttonBackRenderer.transform.position; auxVBG15.x = auxF15; buttonBackRenderer.transform.position = auxVBG15;
			float auxF18 = -0.43f; Vector3 auxVBG18 = textGameVersion.transform.position; auxVBG18.x = auxF18; textGameVersion.transform.position = auxVBG18;
			
			// HUD x positions scale with the true ratio to follow the screen edges; for example, a
			// ratio 2% above the bucket moves pause from 0.406 to about 0.414.
			buttonPauseTransform.localPosition = new Vector3(0.406f * currentTrueScreenAR, -0.262f, 0);
			buttonResumeTransform.localPosition = new Vector3(0.35f * currentTrueScreenAR, -0.23f, 0);
			buttonMenuTransform.localPosition = new Vector3(-0.35f * currentTrueScreenAR, -0.23f, 0);
			
			float auxF16 = -0.375f * currentTrueScreenAR; Vector3 auxVBG16 = buttonJumpTransform.position; auxVBG16.x = auxF16; buttonJumpTransform.position = auxVBG16;
			float auxF17 = -0.425f * currentTrueScreenAR; Vector3 auxVBG17 = textScore.transform.position; auxVBG17.x = auxF17; textScore.transform.position = auxVBG17;
			float auxF19 = -0.425f * currentTrueScreenAR; Vector3 auxVBG19 = textLevel.transform.position; auxVBG19.x = auxF19; textLevel.transform.position = auxVBG19;
			float auxF20 = -0.375f * currentTrueScreenAR; Vector3 auxVBG20 = textLevelCounter.transform.position; auxVBG20.x = auxF20; textLevelCounter.transform.position = auxVBG20;
			
			// Saved after the menu button is placed so the game-clear screen can restore it.
			defaultMenuButtonPos = buttonMenuTransform.localPosition;
		}
		else if(deviceScreenAR == SCREEN_AR_4_3)
		{
			if((69 * currentTrueScreenAR) >= 69)
				scaleCorrection = currentTrueScreenAR;
			else
				scaleCorrection = 1.0f;
			
			bgStaticRenderer.transform.localScale = new Vector3(69 * scaleCorrection, 69 * scaleCorrection, 1*scaleCorrection);
			bgCloudTopRenderer.transform.localScale = new Vector3(200 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgCloudBottomRenderer.transform.localScale = new Vector3(200 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgParallax01Renderer.transform.localScale = new Vector3(82 * scaleCorrection, 41 * scaleCorrection, 1*scaleCorrection);
			bgParallax02Renderer.transform.localScale = new Vector3(236 * scaleCorrection, 59 * scaleCorrection, 1*scaleCorrection);
			
			float auxF1 = 0.0f; Vector3 auxVBG1 = bgStaticRenderer.transform.position; auxVBG1.y = auxF1; bgStaticRenderer.transform.position = auxVBG1;
			float auxF2 = 0.90f; Vector3 auxVBG2 = bgCloudTopRenderer.transform.position; auxVBG2.y = auxF2; bgCloudTopRenderer.transform.position = auxVBG2;
			float auxF3 = -0.085f; Vector3 auxVBG3 = bgCloudBottomRenderer.transform.position; auxVBG3.y = auxF3; bgCloudBottomRenderer.transform.position = auxVBG3;
			float auxF4 = 0.075f; Vector3 auxVBG4 = bgParallax01Renderer.transform.position; auxVBG4.y = auxF4; bgParallax01Renderer.transform.position = auxVBG4;
			float auxF5 = 0.22f; Vector3 auxVBG5 = bgParallax02Renderer.transform.position; auxVBG5.y = auxF5; bgParallax02Renderer.transform.position = auxVBG5;
			float auxF6 = 0.200f; Vector3 auxVBG6 = eZantetsuRenderer.transform.position; auxVBG6.x = auxF6; eZantetsuRenderer.transform.position = auxVBG6;
			float auxF7 = -0.885f; Vector3 auxVBG7 = eRanRenderer.transform.position; auxVBG7.x = auxF7; eRanRenderer.transform.position = auxVBG7;
			
			if(devicePlatform == PLATFORM_ANDROID)
			{
				float auxF8 = -0.34f; Vector3 auxVBG8 = buttonQuitRenderer.transform.position; auxVBG8.x = auxF8; buttonQuitRenderer.transform.position = auxVBG8;
				float auxF9 = -0.25f; Vector3 auxVBG9 = buttonClearRenderer.transform.position; auxVBG9.x = auxF9; buttonClearRenderer.transform.position = auxVBG9;
				float auxF10 = -0.16f; Vector3 auxVBG10 = buttonMoreGamesRenderer.transform.position; auxVBG10.x = auxF10; buttonMoreGamesRenderer.transform.position = auxVBG10;
				float auxF11 = -0.07f; Vector3 auxVBG11 = buttonSocialGamingRenderer.transform.position; auxVBG11.x = auxF11; buttonSocialGamingRenderer.transform.position = auxVBG11;
			}
			else
			{
				float auxF9 = -0.34f; Vector3 auxVBG9 = buttonClearRenderer.transform.position; auxVBG9.x = auxF9; buttonClearRenderer.transform.position = auxVBG9;
				float auxF10 = -0.25f; Vector3 auxVBG10 = buttonMoreGamesRenderer.transform.position; auxVBG10.x = auxF10; buttonMoreGamesRenderer.transform.position = auxVBG10;
				float auxF11 = -0.16f; Vector3 auxVBG11 = buttonSocialGamingRenderer.transform.position; auxVBG11.x = auxF11; buttonSocialGamingRenderer.transform.position = auxVBG11;	
			}
			
			float auxF14 = 0.07f; Vector3 auxVBG14 = buttonSoundRenderer.transform.position; auxVBG14.x = auxF14; buttonSoundRenderer.transform.position = auxVBG14;
			float auxF13 = 0.16f; Vector3 auxVBG13 = buttonMusicRenderer.transform.position; auxVBG13.x = auxF13; buttonMusicRenderer.transform.position = auxVBG13;
			float auxF15 = 0.25f; Vector3 auxVBG15 = buttonHowToRenderer.transform.position; auxVBG15.x = auxF15; buttonHowToRenderer.transform.position = auxVBG15;
			float auxF12 = 0.34f; Vector3 auxVBG12 = buttonCreditsRenderer.transform.position; auxVBG12.x = auxF12; buttonCreditsRenderer.transform.position = auxVBG12;
			
			float auxF1A = buttonHowToRenderer.transform.position.x; Vector3 auxVBG1A = buttonHowToOffRenderer.transform.position; auxVBG1A.x = auxF1A; buttonHowToOffRenderer.transform.position = auxVBG1A;
			float auxF1B = buttonMusicRenderer.transform.position.x; Vector3 auxVBG1B = buttonMusicOffRenderer.transform.position; auxVBG1B.x = auxF1B; buttonMusicOffRenderer.transform.position = auxVBG1B;
			float auxF1C = buttonSoundRenderer.transform.position.x; Vector3 auxVBG1C = buttonSoundOffRenderer.transform.position; auxVBG1C.x = auxF1C; buttonSoundOffRenderer.transform.position = auxVBG1C;
			
			float auxF16 = 0.34f; Vector3 auxVBG16 = buttonBackRenderer.transform.position; auxVBG16.x = auxF16; buttonBackRenderer.transform.position = auxVBG16;
			float auxF17 = -0.382f; Vector3 auxVBG17 = textGameVersion.transform.position; auxVBG17.x = auxF17; textGameVersion.transform.position = auxVBG17;
			
			buttonPauseTransform.localPosition = new Vector3(0.358f * currentTrueScreenAR, -0.262f, 0);
			buttonResumeTransform.localPosition = new Vector3(0.32f * currentTrueScreenAR, -0.23f, 0);
			buttonMenuTransform.localPosition = new Vector3(-0.32f * currentTrueScreenAR, -0.23f, 0);
			
			float auxF17Z = -0.322f * currentTrueScreenAR; Vector3 auxVBG17Z = buttonJumpTransform.position; auxVBG17Z.x = auxF17Z; buttonJumpTransform.position = auxVBG17Z;
			float auxF18Z = -0.372f * currentTrueScreenAR; Vector3 auxVBG18Z = textScore.transform.position; auxVBG18Z.x = auxF18Z; textScore.transform.position = auxVBG18Z;
			float auxF19Z = -0.372f * currentTrueScreenAR; Vector3 auxVBG19Z = textLevel.transform.position; auxVBG19Z.x = auxF19Z; textLevel.transform.position = auxVBG19Z;
			float auxF20Z = -0.322f * currentTrueScreenAR; Vector3 auxVBG20Z = textLevelCounter.transform.position; auxVBG20Z.x = auxF20Z; textLevelCounter.transform.position = auxVBG20Z;
			
			defaultMenuButtonPos = buttonMenuTransform.localPosition;
		}
		else if(deviceScreenAR == SCREEN_AR_5_3)
		{
			// From this bucket on, the true ratio scales the backgrounds and HUD with no lower
			// limit.
			scaleCorrection = currentTrueScreenAR;
			
			bgStaticRenderer.transform.localScale = new Vector3(77 * scaleCorrection, 77 * scaleCorrection, 1*scaleCorrection);
			bgCloudTopRenderer.transform.localScale = new Vector3(252 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgCloudBottomRenderer.transform.localScale = new Vector3(252 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgParallax01Renderer.transform.localScale = new Vector3(84 * scaleCorrection, 42 * scaleCorrection, 1*scaleCorrection);
			bgParallax02Renderer.transform.localScale = new Vector3(236 * scaleCorrection, 59 * scaleCorrection, 1*scaleCorrection);
			
			float auxF1 = -0.067f; Vector3 auxVBG1 = bgStaticRenderer.transform.position; auxVBG1.y = auxF1; bgStaticRenderer.transform.position = auxVBG1;
			float auxF2 = 0.70f; Vector3 auxVBG2 = bgCloudTopRenderer.transform.position; auxVBG2.y = auxF2; bgCloudTopRenderer.transform.position = auxVBG2;
			float auxF3 = -0.32f; Vector3 auxVBG3 = bgCloudBottomRenderer.transform.position; auxVBG3.y = auxF3; bgCloudBottomRenderer.transform.position = auxVBG3;
			float auxF4 = 0.025f; Vector3 auxVBG4 = bgParallax01Renderer.transform.position; auxVBG4.y = auxF4; bgParallax01Renderer.transform.position = auxVBG4;
			float auxF5 = 0.00f; Vector3 auxVBG5 = bgParallax02Renderer.transform.position; auxVBG5.y = auxF5; bgParallax02Renderer.transform.position = auxVBG5;
			
			float auxF7 = -0.95f; Vector3 auxVBG7 = eRanRenderer.transform.position; auxVBG7.x = auxF7; eRanRenderer.transform.position = auxVBG7;
			float auxF14 = 0.44f; Vector3 auxVBG14 = buttonBackRenderer.transform.position; auxVBG14.x = auxF14; buttonBackRenderer.transform.position = auxVBG14;
			float auxF18 = -0.475f; Vector3 auxVBG18 = textGameVersion.transform.position; auxVBG18.x = auxF18; textGameVersion.transform.position = auxVBG18;
			
			buttonPauseTransform.localPosition = new Vector3(0.455f * scaleCorrection, -0.262f, 0);
			buttonResumeTransform.localPosition = new Vector3(0.35f * scaleCorrection, -0.23f, 0);
			buttonMenuTransform.localPosition = new Vector3(-0.35f * scaleCorrection, -0.23f, 0);
			
			float auxF16 = -0.42f * scaleCorrection; Vector3 auxVBG16 = buttonJumpTransform.position; auxVBG16.x = auxF16; buttonJumpTransform.position = auxVBG16;
			float auxF17 = -0.47f * scaleCorrection; Vector3 auxVBG17 = textScore.transform.position; auxVBG17.x = auxF17; textScore.transform.position = auxVBG17;
			float auxF19 = -0.47f * scaleCorrection; Vector3 auxVBG19 = textLevel.transform.position; auxVBG19.x = auxF19; textLevel.transform.position = auxVBG19;
			float auxF20 = -0.42f * scaleCorrection; Vector3 auxVBG20 = textLevelCounter.transform.position; auxVBG20.x = auxF20; textLevelCounter.transform.position = auxVBG20;
			
			defaultMenuButtonPos = buttonMenuTransform.localPosition;
		}
		else if(deviceScreenAR == SCREEN_AR_5_3_B)
		{
			scaleCorrection = currentTrueScreenAR;
			
			bgStaticRenderer.transform.localScale = new Vector3(79 * scaleCorrection, 79 * scaleCorrection, 1*scaleCorrection);
			bgCloudTopRenderer.transform.localScale = new Vector3(259 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgCloudBottomRenderer.transform.localScale = new Vector3(259 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgParallax01Renderer.transform.localScale = new Vector3(84 * scaleCorrection, 42 * scaleCorrection, 1*scaleCorrection);
			bgParallax02Renderer.transform.localScale = new Vector3(236 * scaleCorrection, 59 * scaleCorrection, 1*scaleCorrection);
			
			float auxF1 = -0.067f; Vector3 auxVBG1 = bgStaticRenderer.transform.position; auxVBG1.y = auxF1; bgStaticRenderer.transform.position = auxVBG1;
			float auxF2 = 0.70f; Vector3 auxVBG2 = bgCloudTopRenderer.transform.position; auxVBG2.y = auxF2; bgCloudTopRenderer.transform.position = auxVBG2;
			float auxF3 = -0.32f; Vector3 auxVBG3 = bgCloudBottomRenderer.transform.position; auxVBG3.y = auxF3; bgCloudBottomRenderer.transform.position = auxVBG3;
			float auxF4 = 0.025f; Vector3 auxVBG4 = bgParallax01Renderer.transform.position; auxVBG4.y = auxF4; bgParallax01Renderer.transform.position = auxVBG4;
			float auxF5 = 0.00f; Vector3 auxVBG5 = bgParallax02Renderer.transform.position; auxVBG5.y = auxF5; bgParallax02Renderer.transform.position = auxVBG5;
			
			float auxF7 = -0.96f; Vector3 auxVBG7 = eRanRenderer.transform.position; auxVBG7.x = auxF7; eRanRenderer.transform.position = auxVBG7;
			float auxF14 = 0.44f; Vector3 auxVBG14 = buttonBackRenderer.transform.position; auxVBG14.x = auxF14; buttonBackRenderer.transform.position = auxVBG14;
			float auxF18 = -0.49f; Vector3 auxVBG18 = textGameVersion.transform.position; auxVBG18.x = auxF18; textGameVersion.transform.position = auxVBG18;
			
			buttonPauseTransform.localPosition = new Vector3(0.465f * scaleCorrection, -0.262f, 0);
			buttonResumeTransform.localPosition = new Vector3(0.35f * scaleCorrection, -0.23f, 0);
			buttonMenuTransform.localPosition = new Vector3(-0.35f * scaleCorrection, -0.23f, 0);
			
			float auxF16 = -0.43f * scaleCorrection; Vector3 auxVBG16 = buttonJumpTransform.position; auxVBG16.x = auxF16; buttonJumpTransform.position = auxVBG16;
			float auxF17 = -0.48f  * scaleCorrection; Vector3 auxVBG17 = textScore.transform.position; auxVBG17.x = auxF17; textScore.transform.position = auxVBG17;
			float auxF19 = -0.48f * scaleCorrection; Vector3 auxVBG19 = textLevel.transform.position; auxVBG19.x = auxF19; textLevel.transform.position = auxVBG19;
			float auxF20 = -0.43f * scaleCorrection; Vector3 auxVBG20 = textLevelCounter.transform.position; auxVBG20.x = auxF20; textLevelCounter.transform.position = auxVBG20;
			
			defaultMenuButtonPos = buttonMenuTransform.localPosition;
		}
		else if(deviceScreenAR == SCREEN_AR_16_9)
		{
			scaleCorrection = currentTrueScreenAR;
			
			bgStaticRenderer.transform.localScale = new Vector3(82 * scaleCorrection, 82 * scaleCorrection, 1*scaleCorrection);
			bgCloudTopRenderer.transform.localScale = new Vector3(272 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgCloudBottomRenderer.transform.localScale = new Vector3(272 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgParallax01Renderer.transform.localScale = new Vector3(86 * scaleCorrection, 43 * scaleCorrection, 1*scaleCorrection);
			bgParallax02Renderer.transform.localScale = new Vector3(232 * scaleCorrection, 58 * scaleCorrection, 1*scaleCorrection);
			
			float auxF1 = -0.105f; Vector3 auxVBG1 = bgStaticRenderer.transform.position; auxVBG1.y = auxF1; bgStaticRenderer.transform.position = auxVBG1;
			float auxF2 = 0.58f; Vector3 auxVBG2 = bgCloudTopRenderer.transform.position; auxVBG2.y = auxF2; bgCloudTopRenderer.transform.position = auxVBG2;
			float auxF3 = -0.45f; Vector3 auxVBG3 = bgCloudBottomRenderer.transform.position; auxVBG3.y = auxF3; bgCloudBottomRenderer.transform.position = auxVBG3;
			float auxF4 = 0.01f; Vector3 auxVBG4 = bgParallax01Renderer.transform.position; auxVBG4.y = auxF4; bgParallax01Renderer.transform.position = auxVBG4;
			float auxF5 = -0.15f; Vector3 auxVBG5 = bgParallax02Renderer.transform.position; auxVBG5.y = auxF5; bgParallax02Renderer.transform.position = auxVBG5;
			
			float auxF7 = -0.965f; Vector3 auxVBG7 = eRanRenderer.transform.position; auxVBG7.x = auxF7; eRanRenderer.transform.position = auxVBG7;
			float auxF14 = 0.44f; Vector3 auxVBG14 = buttonBackRenderer.transform.position; auxVBG14.x = auxF14; buttonBackRenderer.transform.position = auxVBG14;
			float auxF18 = -0.510f; Vector3 auxVBG18 = textGameVersion.transform.position; auxVBG18.x = auxF18; textGameVersion.transform.position = auxVBG18;
			
			buttonPauseTransform.localPosition = new Vector3(0.487f * scaleCorrection, -0.262f, 0);
			buttonResumeTransform.localPosition = new Vector3(0.35f * scaleCorrection, -0.23f, 0);
			buttonMenuTransform.localPosition = new Vector3(-0.35f * scaleCorrection, -0.23f, 0);
			
			float auxF16 = -0.455f * scaleCorrection; Vector3 auxVBG16 = buttonJumpTransform.position; auxVBG16.x = auxF16; buttonJumpTransform.position = auxVBG16;
			float auxF17 = -0.505f * scaleCorrection; Vector3 auxVBG17 = textScore.transform.position; auxVBG17.x = auxF17; textScore.transform.position = auxVBG17;
			float auxF19 = -0.505f * scaleCorrection; Vector3 auxVBG19 = textLevel.transform.position; auxVBG19.x = auxF19; textLevel.transform.position = auxVBG19;
			float auxF20 = -0.455f * scaleCorrection; Vector3 auxVBG20 = textLevelCounter.transform.position; auxVBG20.x = auxF20; textLevelCounter.transform.position = auxVBG20;
			
			defaultMenuButtonPos = buttonMenuTransform.localPosition;
		}
		else if(deviceScreenAR == SCREEN_AR_16_10)
		{
			scaleCorrection = currentTrueScreenAR;
			
			bgStaticRenderer.transform.localScale = new Vector3(77 * scaleCorrection, 77 * scaleCorrection, 1*scaleCorrection);
			bgCloudTopRenderer.transform.localScale = new Vector3(252 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgCloudBottomRenderer.transform.localScale = new Vector3(252 * scaleCorrection, 194 * scaleCorrection, 1*scaleCorrection);
			bgParallax01Renderer.transform.localScale = new Vector3(84 * scaleCorrection, 42 * scaleCorrection, 1*scaleCorrection);
			bgParallax02Renderer.transform.localScale = new Vector3(236 * scaleCorrection, 59 * scaleCorrection, 1*scaleCorrection);
			
			float auxF1 = -0.067f; Vector3 auxVBG1 = bgStaticRenderer.transform.position; auxVBG1.y = auxF1; bgStaticRenderer.transform.position = auxVBG1;
			float auxF2 = 0.70f; Vector3 auxVBG2 = bgCloudTopRenderer.transform.position; auxVBG2.y = auxF2; bgCloudTopRenderer.transform.position = auxVBG2;
			float auxF3 = -0.32f; Vector3 auxVBG3 = bgCloudBottomRenderer.transform.position; auxVBG3.y = auxF3; bgCloudBottomRenderer.transform.position = auxVBG3;
			float auxF4 = 0.025f; Vector3 auxVBG4 = bgParallax01Renderer.transform.position; auxVBG4.y = auxF4; bgParallax01Renderer.transform.position = auxVBG4;
			float auxF5 = 0.00f; Vector3 auxVBG5 = bgParallax02Renderer.transform.position; auxVBG5.y = auxF5; bgParallax02Renderer.transform.position = auxVBG5;
			
			float auxF7 = -0.95f; Vector3 auxVBG7 = eRanRenderer.transform.position; auxVBG7.x = auxF7; eRanRenderer.transform.position = auxVBG7;
			float auxF14 = 0.42f; Vector3 auxVBG14 = buttonBackRenderer.transform.position; auxVBG14.x = auxF14; buttonBackRenderer.transform.position = auxVBG14;
			float auxF18 = -0.460f; Vector3 auxVBG18 = textGameVersion.transform.position; auxVBG18.x = auxF18; textGameVersion.transform.position = auxVBG18;
			
			buttonPauseTransform.localPosition = new Vector3(0.435f * scaleCorrection, -0.262f, 0);
			buttonResumeTransform.localPosition = new Vector3(0.35f * scaleCorrection, -0.23f, 0);
			buttonMenuTransform.localPosition = new Vector3(-0.35f * scaleCorrection, -0.23f, 0);
			
			float auxF16 = -0.4f * scaleCorrection; Vector3 auxVBG16 = buttonJumpTransform.position; auxVBG16.x = auxF16; buttonJumpTransform.position = auxVBG16;
			float auxF17 = -0.45f * scaleCorrection; Vector3 auxVBG17 = textScore.transform.position; auxVBG17.x = auxF17; textScore.transform.position = auxVBG17;
			float auxF19 = -0.45f * scaleCorrection; Vector3 auxVBG19 = textLevel.transform.position; auxVBG19.x = auxF19; textLevel.transform.position = auxVBG19;
			float auxF20 = -0.40f * scaleCorrection; Vector3 auxVBG20 = textLevelCounter.transform.position; auxVBG20.x = auxF20; textLevelCounter.transform.position = auxVBG20;
			
			defaultMenuButtonPos = buttonMenuTransform.localPosition;
		}
		
		// The pulse animation adds to this base scale every menu frame.
		defaultPurchaseButtonScale = buttonPurchaseRenderer.transform.localScale;
	}
	
	private void AntiPiracyCheck()
	{
		if(devicePlatform == PLATFORM_IOS)
		{
			
		}
	}
	
	/// <summary>
	/// With a delay, the request is dropped if the main state changed meanwhile. Hiding happens
	/// only once a banner exists. Showing needs a network connection and creates the banner on
	/// first use, a smart banner on tablets.
	/// </summary>
	private IEnumerator ShowBannerAd(bool show, float waitTime)
	{
		if(waitTime > 0)
		{
			int currentMainState = loopMainState;
			yield return new WaitForSeconds(waitTime);
			if(currentMainState != loopMainState)
				yield break;
		}
	
		if(!show)
		{
			if(devicePlatform == PLATFORM_ANDROID && isBannerCreated)
			{
				AdMobAndroid.hideBanner(true);
			}
			else if(devicePlatform == PLATFORM_IOS && isBannerCreated)
			{
			}
		}
		else if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(devicePlatform == PLATFORM_ANDROID && !isBannerCreated)
			{
				isBannerCreated = true;
				
				if(!isTablet)
					AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_UNIT_ID", 
						AdMobAndroidAd.BANNER, AdMobAdPlacement.BOTTOM_CENTER);
				else if(isTablet)
					AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_UNIT_ID", 
						AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.BOTTOM_CENTER);
			}
			else if(devicePlatform == PLATFORM_ANDROID && isBannerCreated)
			{
				AdMobAndroid.hideBanner(false);
			}
			else if(devicePlatform == PLATFORM_IOS && !isBannerCreated)
			{
			}
		}
	}
	
	/// <summary>
	/// Example with frequency 2: the first call (interval 0, clock -1) triggers an ad, sets the
	/// interval to 1 and the clock to 0; the next calls move the interval to 2, then 3, which
	/// exceeds 2 and resets it to 0; after that an ad needs the clock at 100 s or more.
	/// </summary>
	private void ShowExtraInterstitialAd(int serviceType, float currentFrequency)
	{
		if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
		{
			if(interstitialShowInterval == 0 && (interstitialTimer == -1 || interstitialTimer >= INTERSTITIAL_TTL))
			{
				interstitialShowInterval++;				
				interstitialTimer = 0;
				
				if(serviceType == STANDARD)
				{
					// If no interstitial is ready one is requested, and
					// InterstitialReceivedAdEvent displays it when it arrives.
					if(AdMobAndroid.isInterstitalReady())
						AdMobAndroid.displayInterstital();
					else
						AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
				}
				else if(serviceType == CHARTBOOST)
				{
					// If nothing is cached, caching starts and DidCacheInterstitialEvent shows it
					// later unless play is under way.
					if(!ChartboostAndroid.hasCachedInterstitial())
						ChartboostAndroid.cacheInterstitial();
					else
						ChartboostAndroid.showInterstitial();
				}
				else if(serviceType == APPFLOOD)
				{
					// Names LoadedAppFloodAd on this GameObject as the callback, which is why that
					// method is public.
					AppFlood.Preload(AppFlood.AD_FULLSCREEN, AppFlood.LIST_GAME, this.gameObject.name, "LoadedAppFloodAd");
				}
			}
			else if(interstitialShowInterval != 0)
			{
				interstitialShowInterval++;

				if(interstitialShowInterval > currentFrequency)
					interstitialShowInterval = 0;
			}
		}
	}
	
	/// <summary>
	/// Needs Android, billing support reported by BillingSupportedEvent, and a network connection.
	/// </summary>
	private void RestoreTransactions()
	{
		if(devicePlatform == PLATFORM_ANDROID && isInAppBillingSupported
			&& Application.internetReachability != NetworkReachability.NotReachable)
			IABAndroid.restoreTransactions();
	}
	
	private void AlertButtonClickedEvent(string positiveButton)
	{
		// Dispatches on the pressed button's label, so the labels passed to showAlert must match
		// these strings exactly; labels such as "Cancel" and "Ok" do nothing.
		if(positiveButton == "Quit")
			Application.Quit();
		else if(positiveButton == "Retry")
		{
			// timer1 = 0 restarts the splash hold, so the license state is checked again 2 s
			// later.
			AntiPiracyCheck();
			
			timer1 = 0;
		}
		else if(positiveButton == "Clear")
		{
			// After clearing, the default store variant offers a purchase restore; declining the
			// clear with "No" offers it too.
			ClearUserData();
			
			if(!isSamsungAndroidMarket)
				EtceteraAndroid.showAlert("Restore Purchase", "Do you want to restore purchases?", "Restore", "Cancel");
		}
		else if(positiveButton == "Restore")
			RestoreTransactions();
		else if(positiveButton == "No" && !isSamsungAndroidMarket)
		{
			EtceteraAndroid.showAlert("Restore Purchase", "Do you want to restore purchases?", "Restore", "Cancel");
		}
	}
	private void BillingSupportedEvent(bool isSupported)
	{
		// Set from the billing plugin after init; the purchase button only starts a purchase while
		// this is true.
		isInAppBillingSupported = isSupported;
	}
	
	private void PurchaseSucceededEvent(string productId)
	{
		// Saves the unlock, removes any banner, hides the purchase button if the menu is showing
		// and confirms with a dialog.
		if(productId == "content_1_no.ads")
		{
			PlayerPrefs.SetInt("content_1_no.ads", 1);
			PlayerPrefs.Save();
			
			isContent1Unlocked = true;
			
			if(isBannerCreated)
			{
				isBannerCreated = false;
				AdMobAndroid.destroyBanner();
			}
			
			if(loopMainState == MAIN_STATE)
				buttonPurchaseRenderer.gameObject.active = false;
			
			EtceteraAndroid.showAlert("Purchase Done", "Your recent purchased item has been received!", "Ok");
		}
	}
	
	private void PurchaseFailedEvent(string productId)
	{
		// Sets the unlock back to 0 and saves it; cancellations and refunds take this path as
		// well.
		if(productId == "content_1_no.ads")
		{
			PlayerPrefs.SetInt("content_1_no.ads", 0);
			PlayerPrefs.Save();
			
			isContent1Unlocked = false;
			
			if(loopMainState == MAIN_STATE)
				buttonPurchaseRenderer.gameObject.active = true;
			
			EtceteraAndroid.showAlert("Purchase Failed", "Your recent purchase has failed! Please try later.", "Ok");
		}

	}
	
	private void PurchaseCancelledEvent(string productId)
	{
		PurchaseFailedEvent(productId);
	}
	
	private void PurchaseRefundedEvent(string productId)
	{
		PurchaseFailedEvent(productId);
	}
	
	private void TransactionsRestoredEvent()
	{
	}
	
	private void DidCacheInterstitialEvent(string location)
	{
		// Shows the cached interstitial unless the stage is running; during play it is skipped and
		// the pacing is reset so the next eligible call can try again.
		if(loopMainState != INGAME_STATE || 
			(loopMainState == INGAME_STATE && StageHandler.stageState != StageHandler.UPDATING))
		{
			ChartboostAndroid.showInterstitial();
		}
		else if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
		{
			interstitialShowInterval = 0;
			interstitialTimer = -1;
		}
	}
	
	private void DidFailToCacheInterstitialEvent(string location)
	{
		// When Chartboost cannot cache, AdMob is tried outside active play; during play the pacing
		// is reset instead.
		if(loopMainState != INGAME_STATE || 
				(loopMainState == INGAME_STATE && StageHandler.stageState != StageHandler.UPDATING))
		{
			if(AdMobAndroid.isInterstitalReady())
					AdMobAndroid.displayInterstital();
				else
					AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}
		else if(devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
		{
			interstitialShowInterval = 0;
			interstitialTimer = -1;
		}
	}
	
	private void DidCacheMoreAppsEvent()
	{
		// Cache results the user did not ask for only keep the cache, without showing anything.
		if(!requestMoreApps)
			return;
			
		// The list is shown only if the menu is still on screen; either way a fresh cache is
		// requested.
		if(loopMainState == MAIN_STATE)
			ChartboostAndroid.showMoreApps();
		
		requestMoreApps = false;
		ChartboostAndroid.cacheMoreApps();
	}
	
	private void DidFailToCacheMoreAppsEvent()
	{
		// Without a cached list, a user request from the menu opens the matching store's developer
		// listing instead.
		if(requestMoreApps && loopMainState == MAIN_STATE)
		{
			if(!isSamsungAndroidMarket)
				AndroidStoreFacade.OpenAndroidStore("market://search?q=pub:\"CyroLin Games\"");
			else
				AndroidStoreFacade.OpenAndroidStore("samsungapps://SellerDetail/sellerid0000");
		}
		
		requestMoreApps = false;
	}
	
	private void InterstitialReceivedAdEvent()
	{
		// Any AdMob interstitial that arrives is shown at once, including one requested by
		// ShowExtraInterstitialAd or DidFailToCacheInterstitialEvent.
		AdMobAndroid.displayInterstital();
	}
	
	public virtual void LoadedAppFloodAd()
	{
		// Same rule as the other ad callbacks: no fullscreen ad while the stage is running.
		if(loopMainState != INGAME_STATE || 
				(loopMainState == INGAME_STATE && StageHandler.stageState != StageHandler.UPDATING))
		{
			AppFlood.ShowFullScreen();
		}
	}
}
