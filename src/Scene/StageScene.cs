// The host's part: what Unity's scene held for the run: the StageHandler object, the player prefab with its effects,
// the platform prefabs StageHandler places and the collision matrix of the project's settings. Art is blank.
using UnityEngine;

public static class StageScene
{
	// The camera's own layer: its trigger meets only platforms and ghost tiles.
	public const int CAMERA = 22;
	// Unity's built-in UI layer, for the HUD the camera carries.
	public const int UI = 5;

	// A platform tile is a sprite 0.18 units square; a platform is a row of them on one box. CameraHandler centres the
	// view on the platform's own height, and the player starts a run at it (PlayerHandler.cs:224), so the box lies
	// below that height: its top TOP_Y under it, out of the player's box at its start.
	const float TILE_SCALE = 9f;
	const float TILE = TILE_SCALE * 2f * SceneKit.QUAD_HALF;
	const float TOP_Y = -0.1f;
	const float PLAYER_SCALE = 5.8f;

	public static StageHandler Build()
	{
		StageHandler stage = new GameObject("StageHandler").AddComponent<StageHandler>();
		// Types 1-5 are solid platforms, longest first; types 6-9 rows of ghost tiles, which can be cut and are
		// landed on only from above.
		stage.platformPrefabs = new Transform[] {
			Platform("platform01", 9, false), Platform("platform02", 7, false), Platform("platform03", 6, false),
			Platform("platform04", 5, false), Platform("platform05", 4, false), Platform("platform06", 4, true),
			Platform("platform07", 5, true), Platform("platform08", 6, true), Platform("platform09", 3, true) };
		Transform end = Platform("endPlatform", 12, false);
		end.GetComponent<PlatformHandler>().boxCollider.tag = "end_platform";
		stage.endPlatformPrefab = end;
		stage.playerPrefab = Player(end.GetComponent<PlatformHandler>().enemyT01Prefab.GetComponent<EnemyTerrestrial>().jumpEffectPrefab);
		CollisionMatrix();
		return stage;
	}

	// The ninja: body sprite with the box it lands with (the first collider), a kinematic body, the throwing arm, the
	// aura, the hit sphere, the tiger's sphere, the sphere that draws souls, and the two messages.
	static Transform Player(Transform jumpEffect)
	{
		GameObject player = Host.NewPrefab("player");
		player.layer = StageHandler.PLAYER;
		MeshFilter body = SceneKit.AddQuad(player);
		// Sizes of PlayerHandler's own restore values (PlayerHandler.cs:870-881).
		SceneKit.Box(player, new Vector3(0f, -0.005f, 0f), new Vector3(0.019f, 0.015f, 0.02f), false);
		SceneKit.Kinematic(player);
		PlayerHandler script = player.AddComponent<PlayerHandler>();
		script.playerMeshFilter = body;

		GameObject arm = SceneKit.Sprite("arm", player.transform, Vector3.zero, Vector3.one);
		arm.renderer.enabled = false;
		script.armMeshFilter = arm.GetComponent<MeshFilter>();
		GameObject aura = SceneKit.Sprite("aura", player.transform, Vector3.zero, new Vector3(1.5f, 1.5f, 1f));
		aura.renderer.enabled = false;
		script.auraRenderer = aura.renderer;
		script.playerCollider = Sphere("playerCollider", player.transform, StageHandler.PLAYER, new Vector3(-0.002f, 0f, 0f), 0.0058f);
		script.tigerCollider = Sphere("tigerCollider", player.transform, StageHandler.PLAYER_TIGER, Vector3.zero, 0.009f);
		script.tigerCollider.enabled = false;
		Sphere("auraCollider", player.transform, StageHandler.PLAYER_AURA, Vector3.zero, 0.04f);
		// Above the head, drawn at the HUD's size.
		script.textCharged = SceneKit.Text("textCharged", player.transform, new Vector3(0f, 0.0195f, 0f), "CHARGED!");
		script.textCharged.transform.localScale = Vector3.one / PLAYER_SCALE;
		script.textCheckpoint = SceneKit.Text("textCheckpoint", player.transform, new Vector3(0f, 0.0195f, 0f), "CHECKPOINT!");
		script.textCheckpoint.transform.localScale = Vector3.one / PLAYER_SCALE;
		script.ranTex = new Texture2D(512, 256);
		script.tigerTex = new Texture2D(512, 256);

		script.shurikenPrefab = Shuriken();
		script.jumpEffectPrefab = jumpEffect;
		script.leavesEffectPrefab = Host.NewPrefab("leavesEffect").transform;
		script.vanishEffectPrefab = Host.NewPrefab("vanishEffect").transform;
		player.transform.localScale = new Vector3(PLAYER_SCALE, PLAYER_SCALE, PLAYER_SCALE);
		player.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		return player.transform;
	}

	static SphereCollider Sphere(string name, Transform parent, int layer, Vector3 center, float radius)
	{
		GameObject obj = SceneKit.Obj(name, parent, Vector3.zero);
		obj.layer = layer;
		SphereCollider sphere = obj.AddComponent<SphereCollider>();
		sphere.center = center;
		sphere.radius = radius;
		return sphere;
	}

	// A throwing star: flies right and is gone on its first contact; a super star shows its aura.
	static Transform Shuriken()
	{
		GameObject star = Host.NewPrefab("shuriken");
		star.layer = StageHandler.SHURIKEN;
		SceneKit.AddQuad(star);
		star.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
		SphereCollider sphere = star.AddComponent<SphereCollider>();
		sphere.radius = SceneKit.QUAD_HALF;
		sphere.isTrigger = true;
		SceneKit.Kinematic(star);
		GameObject aura = SceneKit.Sprite("aura", star.transform, Vector3.zero, new Vector3(1.6f, 1.6f, 1f));
		aura.renderer.enabled = false;
		star.AddComponent<ShurikenHandler>().auraRenderer = aura.renderer;
		return star.transform;
	}

	// A platform of the given tiles, its box (PlatformHandler.boxCollider) on a child so PlayerHandler can tag the
	// root need_destroy. Solid tiles only show the stage's look (BasicElementHandler picks it); ghost tiles each carry
	// their own box on GHOST_TILES and can be cut. The ghost row's box only places the enemies and goes after 5 s.
	static Transform Platform(string name, int tiles, bool ghost)
	{
		GameObject root = Host.NewPrefab(name);
		PlatformHandler platform = root.AddComponent<PlatformHandler>();
		platform.isGhostPlatform = ghost;
		platform.maxEnemyCount = tiles / 3;
		ElementPrefabs.Fill(platform);
		Transform sliceEffect = platform.chestSmallPrefab.GetComponent<SliceHandler>().sliceEffectPrefab;
		float width = tiles * TILE;
		GameObject bound = SceneKit.Obj("collider", root.transform, Vector3.zero);
		bound.layer = ghost ? StageHandler.GHOST_TILES : StageHandler.PLATFORMS;
		platform.boxCollider = SceneKit.Box(bound, new Vector3(0f, TOP_Y - TILE * 0.5f, 0f), new Vector3(width, TILE, TILE), true);

		for(int i = 0; i < tiles; i++)
		{
			GameObject tile = SceneKit.Sprite("tile", root.transform, new Vector3((i + 0.5f) * TILE - width * 0.5f, TOP_Y - TILE * 0.5f, 0f),
				new Vector3(TILE_SCALE, TILE_SCALE, TILE_SCALE));
			BasicElementHandler element = tile.AddComponent<BasicElementHandler>();
			element.objectMeshFilter = tile.GetComponent<MeshFilter>();
			if(ghost)
			{
				tile.layer = StageHandler.GHOST_TILES;
				tile.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
				float side = 2f * SceneKit.QUAD_HALF;
				SceneKit.Box(tile, Vector3.zero, new Vector3(side, side, side), true);
				SceneKit.Kinematic(tile);
				SliceHandler slice = tile.AddComponent<SliceHandler>();
				slice.sliceEffectPrefab = sliceEffect;
				slice.autoDestruct = true;
				element.tileType = BasicElementHandler.GHOST_TILE;
				element.sliceScript = slice;
			}
			else
				element.tileType = i == 0 ? BasicElementHandler.BASIC_TILE_LX : i == tiles - 1 ? BasicElementHandler.BASIC_TILE_RX : BasicElementHandler.BASIC_TILE_MID;
		}
		return root.transform;
	}

	// Unity's collision matrix: only the pairs in `meet` touch, every other pair of these layers is ignored. The player
	// meets platforms, ghost tiles, enemies and Default; the aura, the finger and platforms meet Default; the tiger,
	// shurikens and the bomb meet enemies; ground enemies stand on platforms and ghost tiles; the camera's trigger
	// meets platforms and ghost tiles. Default holds the bonuses, the lucky cat, the God of Poverty and the spiked
	// bricks; UI meets nothing.
	static void CollisionMatrix()
	{
		int[] layers = { 0, UI, StageHandler.PLAYER, StageHandler.PLAYER_AURA, StageHandler.PLAYER_TIGER, StageHandler.PLATFORMS,
			StageHandler.GHOST_TILES, StageHandler.SHURIKEN, StageHandler.BOMB, StageHandler.SLICE_FINGER, StageHandler.SLICE_ELEMENTS,
			StageHandler.SLICE_PHYSICS_ELEMENTS, StageHandler.SLICE_ENEMIES_T, StageHandler.SLICE_ENEMIES_A, StageHandler.SLICED_ELEMENTS,
			StageHandler.SLICED_ENEMIES, CAMERA };
		for(int i = 0; i < layers.Length; i++)
			for(int j = i; j < layers.Length; j++)
				Physics.IgnoreLayerCollision(layers[i], layers[j], true);

		int[] meet = {
			StageHandler.PLAYER, StageHandler.PLATFORMS,  StageHandler.PLAYER, StageHandler.GHOST_TILES,
			StageHandler.PLAYER, StageHandler.SLICE_ENEMIES_T,  StageHandler.PLAYER, StageHandler.SLICE_ENEMIES_A,
			StageHandler.PLAYER, 0,  StageHandler.PLAYER_AURA, 0,  StageHandler.SLICE_FINGER, 0,  StageHandler.PLATFORMS, 0,
			StageHandler.PLAYER_TIGER, StageHandler.SLICE_ENEMIES_T,  StageHandler.PLAYER_TIGER, StageHandler.SLICE_ENEMIES_A,
			StageHandler.SHURIKEN, StageHandler.SLICE_ENEMIES_T,  StageHandler.SHURIKEN, StageHandler.SLICE_ENEMIES_A,
			StageHandler.BOMB, StageHandler.SLICE_ENEMIES_T,  StageHandler.BOMB, StageHandler.SLICE_ENEMIES_A,
			StageHandler.SLICE_ENEMIES_T, StageHandler.PLATFORMS,  StageHandler.SLICE_ENEMIES_T, StageHandler.GHOST_TILES,
			CAMERA, StageHandler.PLATFORMS,  CAMERA, StageHandler.GHOST_TILES };
		for(int i = 0; i < meet.Length; i += 2)
			Physics.IgnoreLayerCollision(meet[i], meet[i + 1], false);
	}
}
