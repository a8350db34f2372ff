// The host's part: the two scenes of the build settings and the prefab the code loads by path from Resources.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterResource("Prefab/GameLogo", GameLogo());
		Host.RegisterScene(0, () => new GameObject("GameLoader").AddComponent<GameLoader>());
		Host.RegisterScene(1, () =>
		{
			StageHandler stage = StageScene.Build();
			MenuScene.Build(stage);
		});
	}

	// The title, cut by a swipe to start a game (LoopHandler.cs:581-616, 783): a sliceable sprite. LoopHandler sets
	// its x by screen ratio (this x is the 3:2 one) and its TransitionHandler slides it 0.7 left, then turns its
	// collider back on.
	static GameObject GameLogo()
	{
		GameObject logo = SceneKit.SpritePrefab("GameLogo");
		logo.transform.position = new Vector3(0.8f, 0.1f, StageHandler.STAGE_Z_POS);
		logo.transform.localScale = new Vector3(24f, 12f, 12f);
		logo.layer = StageHandler.SLICE_ELEMENTS;
		SceneKit.Box(logo, Vector3.zero, new Vector3(0.02f, 0.02f, 0.02f), true);
		SceneKit.Kinematic(logo);
		SliceHandler slice = logo.AddComponent<SliceHandler>();
		slice.autoDestruct = true;
		slice.sliceEffectPrefab = SceneKit.SpritePrefab("SliceEffect").AddComponent<SliceEffect>().transform;
		logo.AddComponent<TransitionHandler>();
		return logo;
	}
}
