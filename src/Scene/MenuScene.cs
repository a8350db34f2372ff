// The host's part: scene 1's camera, main menu, HUD and the scene objects the scripts drive, as Unity's scene file
// held them. The menu and the HUD lie on the play plane (StageHandler.STAGE_Z_POS, 0), which the camera shows
// HALF_HEIGHT units above and below its centre: the size of the positions LoopHandler gives them itself
// (AdjustToCurrentScreen, LoopHandler.cs:2047-2293). Where it gives none (16:9), they follow its 3:2 and 4:3 rows.
using System;
using UnityEngine;

public static class MenuScene
{
	const float CAM_Z = -2f;
	const float HALF_HEIGHT = 0.3f;
	const float BUTTON = 4f;	// 0.08 units
	const float BAR_Y = -0.1f;	// where a menu bar rests; BRING_UP_BAR raises it to 0 (TransitionHandler.cs:67-104)
	const float ROW_Y = -0.25f;	// a bar's buttons, off screen while it rests

	public static void Build(StageHandler stage)
	{
		// nearClipPlane 1 with the play plane at 0 makes FingerHandler's touch mapping exact (FingerHandler.cs:198-213).
		// CameraHandler takes CAM_Z_POS from here and is off until a run; its trigger is a thin upright slab through
		// the play plane at the camera's x, meeting each platform's camera bound (CameraHandler.cs:145-168).
		GameObject cam = SceneKit.Obj("Main Camera", null, new Vector3(0f, 0f, CAM_Z));
		cam.tag = "MainCamera";
		cam.layer = StageScene.CAMERA;
		Camera camera = cam.AddComponent<Camera>();
		camera.fieldOfView = (float) (2 * Math.Atan(HALF_HEIGHT / -CAM_Z) * 180 / Math.PI);
		camera.nearClipPlane = 1f;
		camera.farClipPlane = 10f;
		stage.cameraScript = cam.AddComponent<CameraHandler>();
		stage.cameraScript.enabled = false;
		SceneKit.Box(cam, new Vector3(0f, 0f, -CAM_Z), new Vector3(0.01f, 4f, 4f), true);
		SceneKit.Kinematic(cam);
		Transform hud = SceneKit.Obj("HUD", cam.transform, new Vector3(0f, 0f, -CAM_Z)).transform;

		LoopHandler loop = new GameObject("LoopHandler").AddComponent<LoopHandler>();
		loop.stageScript = stage;
		loop.eLANBEVIALogoRenderer = Quad("eLANBEVIALogo", null, 0f, 0f, 20f, 20f);
		loop.bgStaticRenderer = Off(Quad("bgStatic", null, 0f, 0f, 1f, 1f));
		loop.bgParallax01Renderer = Off(Quad("bgParallax01", null, 0f, 0f, 1f, 1f));
		loop.bgParallax02Renderer = Off(Quad("bgParallax02", null, 0f, 0f, 1f, 1f));
		loop.bgCloudTopRenderer = Off(Quad("bgCloudTop", null, 0f, 0f, 1f, 1f));
		loop.bgCloudBottomRenderer = Off(Quad("bgCloudBottom", null, 0f, 0f, 1f, 1f));
		loop.eZantetsuRenderer = Off(Quad("eZantetsu", null, 0.25f, 0.1f, 30f, 8f));
		loop.eRanRenderer = Off(Quad("eRan", null, -0.965f, -0.02f, 25f, 25f));
		loop.ranTransitionScript = loop.eRanRenderer.gameObject.AddComponent<TransitionHandler>();
		// The logo instance's parent; the hand hint slides from here across the slid logo (LoopHandler.cs:757-781).
		loop.mainStateLogoTransform = SceneKit.Obj("mainStateLogo", null, new Vector3(0.06f, 0.02f, 0f)).transform;
		loop.eHandRenderer = Off(Quad("eHand", loop.mainStateLogoTransform, 0f, 0f, 6f, 6f));
		loop.eHandRenderer.enabled = false;
		loop.textSlice = Off(Label("textSlice", null, 0.14f, -0.06f, "Slice to play"));
		loop.textSlice.renderer.material.color = new Color(1f, 1f, 1f, 0f);
		loop.textGameVersion = Off(Label("textGameVersion", null, -0.51f, 0.27f, "v1.0"));

		loop.mainMenubarScript = Bar("mainMenubar");
		Transform bar = loop.mainMenubarScript.transform;
		loop.buttonQuitRenderer = Button("buttonQuit", bar, -0.44f, ROW_Y, BUTTON);
		loop.buttonClearRenderer = Button("buttonClear", bar, -0.35f, ROW_Y, BUTTON);
		loop.buttonMoreGamesRenderer = Button("buttonMoreGames", bar, -0.26f, ROW_Y, BUTTON);
		loop.buttonSocialGamingRenderer = Button("buttonSocialGaming", bar, -0.17f, ROW_Y, BUTTON);
		loop.buttonSoundRenderer = Button("buttonSound", bar, 0.17f, ROW_Y, BUTTON);
		loop.buttonMusicRenderer = Button("buttonMusic", bar, 0.26f, ROW_Y, BUTTON);
		loop.buttonHowToRenderer = Button("buttonHowTo", bar, 0.35f, ROW_Y, BUTTON);
		loop.buttonCreditsRenderer = Button("buttonCredits", bar, 0.44f, ROW_Y, BUTTON);
		loop.buttonSoundOffRenderer = Off(Quad("buttonSoundOff", bar, 0.17f, ROW_Y, BUTTON, BUTTON));
		loop.buttonMusicOffRenderer = Off(Quad("buttonMusicOff", bar, 0.26f, ROW_Y, BUTTON, BUTTON));
		loop.buttonHowToOffRenderer = Off(Quad("buttonHowToOff", bar, 0.35f, ROW_Y, BUTTON, BUTTON));
		loop.buttonPurchaseRenderer = Button("buttonPurchase", bar, 0.3f, -0.12f, BUTTON);
		loop.buttonPurchaseRenderer.transform.localScale = new Vector3(2 * BUTTON, BUTTON, 1f);
		loop.creditsMenubarScript = Bar("creditsMenubar");
		loop.buttonBackRenderer = Button("buttonBack", loop.creditsMenubarScript.transform, 0.44f, ROW_Y, BUTTON);
		loop.creditsStateInfoTransform = Off(SceneKit.Obj("creditsStateInfo", null, new Vector3(0f, -0.6f, 0f)).transform);
		Label("textCredits", loop.creditsStateInfoTransform, 0f, 0f, "Credits");

		// The HUD follows the camera; Pause, Resume and Menu are placed by localPosition, Jump and the texts by x.
		loop.bgBlackRenderer = Quad("bgBlack", hud, 0f, 0f, 60f, 34f);
		loop.bgBlackRenderer.material.color = Color.black;
		loop.buttonPauseRenderer = Button("buttonPause", hud, 0f, 0f, BUTTON);
		loop.buttonResumeRenderer = Button("buttonResume", hud, 0f, 0f, BUTTON);
		loop.buttonMenuRenderer = Button("buttonMenu", hud, 0f, 0f, BUTTON);
		loop.buttonJumpRenderer = Button("buttonJump", hud, 0f, -0.2f, 1.5f * BUTTON);
		loop.textScore = Off(Label("textScore", hud, 0f, 0.27f, "0"));
		loop.textLevel = Off(Label("textLevel", hud, 0f, 0.23f, "Level"));
		loop.textLevelCounter = Off(Label("textLevelCounter", hud, 0f, 0.23f, "1"));
		loop.textPause = Off(Label("textPause", hud, 0f, 0.05f, "Pause"));
		loop.textRetry = Off(Label("textRetry", hud, 0f, 0.05f, "Retry"));
		loop.textLoading = Off(Label("textLoading", hud, 0f, 0f, "Loading..."));
		loop.gameClearStateInfoTransform = Off(SceneKit.Obj("gameClearStateInfo", hud, new Vector3(0f, -0.6f, 0f)).transform);
		loop.textReward = Label("textReward", loop.gameClearStateInfoTransform, 0f, 0f, "");

		// The 15 hint panels, by hint id; the arrows of the five panels HowToPlayManager fits by name.
		HowToPlayManager howTo = new GameObject("HowToPlayManager").AddComponent<HowToPlayManager>();
		howTo.howToTransformList = new Transform[LoopHandler.HOW_TO_COUNT];
		howTo.bgRendererList = new Renderer[LoopHandler.HOW_TO_COUNT];
		howTo.textArrowList = new TextMesh[5];
		for(int i = 0, arrows = 0; i < LoopHandler.HOW_TO_COUNT; i++)
		{
			Transform panel = SceneKit.Obj("How_To_" + i.ToString("00"), hud, new Vector3(0f, 0.05f, 0f)).transform;
			howTo.howToTransformList[i] = panel;
			howTo.bgRendererList[i] = Quad("bg", panel, 0f, 0f, 40f, 16f);
			if(i == 1 || (i >= 7 && i <= 10))
				howTo.textArrowList[arrows++] = Label("arrow", panel, -0.07f, -0.04f, "<------");
			panel.gameObject.SetActive(false);
		}
		loop.howToManagerScript = howTo;

		stage.scoreScript = new GameObject("ScoreHandler").AddComponent<ScoreHandler>();
		stage.scoreScript.textCombo = Off(Label("textCombo", hud, 0.3f, 0.15f, "x0"));
		stage.levelScript = new GameObject("LevelConfigurator").AddComponent<LevelConfigurator>();
		stage.levelScript.enabled = false;
		FireworksManager fireworks = SceneKit.Obj("FireworksManager", hud, Vector3.zero).AddComponent<FireworksManager>();
		fireworks.fire01Renderer = Quad("fire01", fireworks.transform, 0f, 0f, 6f, 6f);
		fireworks.fire02Renderer = Quad("fire02", fireworks.transform, 0f, 0f, 6f, 6f);
		fireworks.fire03Renderer = Quad("fire03", fireworks.transform, 0f, 0f, 6f, 6f);
		fireworks.fire04Renderer = Quad("fire04", fireworks.transform, 0f, 0f, 6f, 6f);
		fireworks.fire01Transform = fireworks.fire01Renderer.transform;
		fireworks.fire02Transform = fireworks.fire02Renderer.transform;
		fireworks.fire03Transform = fireworks.fire03Renderer.transform;
		fireworks.fire04Transform = fireworks.fire04Renderer.transform;
		// FireworksManager switches a renderer on when its burst starts and off when it vanishes.
		foreach(Renderer fire in new Renderer[] { fireworks.fire01Renderer, fireworks.fire02Renderer, fireworks.fire03Renderer, fireworks.fire04Renderer })
			fire.enabled = false;
		fireworks.gameObject.SetActive(false);
		stage.fireworksScript = fireworks;

		GameObject audio = new GameObject("AudioManager");
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		audioManager.ASMusic = audio.AddComponent<AudioSource>();
		audioManager.ASMusic.loop = true;
		audioManager.ASSounds = audio.AddComponent<AudioSource>();

		// The slicer: FingerHandler moves it along a swipe on the play plane; its sphere meets the God of Poverty.
		GameObject slicer = new GameObject("Slicer");
		stage.slicer = slicer.transform;
		slicer.layer = StageHandler.SLICE_FINGER;
		SphereCollider sphere = slicer.AddComponent<SphereCollider>();
		sphere.radius = 0.02f;
		sphere.isTrigger = true;
		SceneKit.Kinematic(slicer);
		SwordEffect sword = new GameObject("SwordEffect").AddComponent<SwordEffect>();
		sword.slicerTransform = slicer.transform;
		sword.normalRenderer = Trail("normal trail", sword.transform);
		sword.superRenderer = Trail("super trail", sword.transform);
		slicer.AddComponent<FingerHandler>().swordEffectScript = sword;
	}

	static T Off<T>(T component) where T : Component
	{
		component.gameObject.SetActive(false);
		return component;
	}

	static Renderer Quad(string name, Transform parent, float x, float y, float scaleX, float scaleY)
	{
		return SceneKit.Sprite(name, parent, new Vector3(x, y, 0f), new Vector3(scaleX, scaleY, 1f)).transform.renderer;
	}

	// A button: a sprite with a collider for LoopHandler's ray tests (LoopHandler.cs:353-474), on the layer that meets
	// nothing; off until its state shows it.
	static Renderer Button(string name, Transform parent, float x, float y, float scale)
	{
		Renderer button = Quad(name, parent, x, y, scale, scale);
		SceneKit.Box(button.gameObject, Vector3.zero, new Vector3(0.02f, 0.02f, 0.02f), false);
		button.gameObject.layer = StageScene.UI;
		return Off(button);
	}

	// Texts are sized by characterSize: 0.025 units a character.
	static TextMesh Label(string name, Transform parent, float x, float y, string text)
	{
		TextMesh label = SceneKit.Text(name, parent, new Vector3(x, y, 0f), text);
		label.characterSize = 0.25f;
		return label;
	}

	static TransitionHandler Bar(string name)
	{
		return SceneKit.Obj(name, null, new Vector3(0f, BAR_Y, 0f)).AddComponent<TransitionHandler>();
	}

	static TrailRenderer Trail(string name, Transform parent)
	{
		TrailRenderer trail = SceneKit.Obj(name, parent, Vector3.zero).AddComponent<TrailRenderer>();
		trail.time = 0.15f;
		trail.enabled = false;
		return trail;
	}
}
