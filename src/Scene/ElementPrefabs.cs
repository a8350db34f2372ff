// The host's part: the element prefabs that a platform places (chests, scenery, spiked bricks, enemies), with what
// their own scripts spawn in turn (bonuses, fruit and bombs, spears, effects), as Unity's prefab assets held them.
// Art is blank: every sprite is a quad 0.02 wide, sized by its scale; sliceable sprites face the camera turned
// 180 degrees about Y, as the game turns its own sprites.
using UnityEngine;

/// <summary>
/// Builds, once, the prefab objects that platforms place and the ones their scripts spawn, then
/// hands the shared references to each PlatformHandler through Fill. Build runs in three stages:
/// effects, then bonuses, then the chests, scenery, bricks and enemies, because Sliceable,
/// Generator and the enemy builders read the effect and bonus fields while they wire each new
/// prefab. Sprite sizes come from scale alone: a quad 0.02 local units wide at scale 3.5 shows 0.07
/// units. Group and Bricks put several pieces under one root and give the root a disabled box that
/// spans them.
/// </summary>
public static class ElementPrefabs
{
	// Built once and shared by every platform prefab.
	private static Transform chestSmall, chestBig, chests01, chests02, chests03, bambooX1, bambooX3, foxStatue, lantern;
	private static Transform stoneSmall, stoneBig, houseCountry, houseTown, sakuraTree, bonsaiTree, shrineColumn;
	private static Transform brickSpikedSingle01, brickSpikedSingle02, bricksSpiked01, bricksSpiked02;
	private static Transform enemyA01Gen, enemyA02, enemyA03, enemyA04, enemyT01, enemyT02, enemyT03, enemyT04;

	// What those spawn.
	private static Transform sliceEffect, splatEffect, jumpEffect, damageEffect, bombEffect, soulLinkEffect;
	/// <summary>
	/// Filled by BuildEffects and BuildBonuses and read by the later builders, so each must be set
	/// before any element that uses it is made.
	/// </summary>
	private static Transform soul, coin, life, luckyCat, godOfPoverty, elementEmitter, powerSword, powerShuriken, powerSandals;

	/// <summary>
	/// Every platform gets the same Transforms. The A1 enemy and the tengu spears thrown by A3 are
	/// not handed to the platform; they are reached through the generator and enemy scripts that
	/// hold them.
	/// </summary>
	public static void Fill(PlatformHandler platform)
	{
		// chestSmall is set only after both BuildEffects and BuildBonuses have run, so once Build
		// finishes, each later Fill skips straight to copying.
		if(chestSmall == null)
			Build();

		platform.chestSmallPrefab = chestSmall;
		platform.chestBigPrefab = chestBig;
		platform.chests01Prefab = chests01;
		platform.chests02Prefab = chests02;
		platform.chests03Prefab = chests03;
		platform.bambooX1Prefab = bambooX1;
		platform.bambooX3Prefab = bambooX3;
		platform.foxStatuePrefab = foxStatue;
		platform.lanternPrefab = lantern;
		platform.stoneSmallPrefab = stoneSmall;
		platform.stoneBigPrefab = stoneBig;
		platform.houseCountryPrefab = houseCountry;
		platform.houseTownPrefab = houseTown;
		platform.sakuraTreePrefab = sakuraTree;
		platform.bonsaiTreePrefab = bonsaiTree;
		platform.shrineColumnPrefab = shrineColumn;
		platform.brickSpikedSingle01Prefab = brickSpikedSingle01;
		platform.brickSpikedSingle02Prefab = brickSpikedSingle02;
		platform.bricksSpiked01Prefab = bricksSpiked01;
		platform.bricksSpiked02Prefab = bricksSpiked02;
		platform.enemyA01GenPrefab = enemyA01Gen;
		platform.enemyA02Prefab = enemyA02;
		platform.enemyA03Prefab = enemyA03;
		platform.enemyA04Prefab = enemyA04;
		platform.enemyT01Prefab = enemyT01;
		platform.enemyT02Prefab = enemyT02;
		platform.enemyT03Prefab = enemyT03;
		platform.enemyT04Prefab = enemyT04;
	}

	private static void Build()
	{
		// Effects first, then bonuses: Sliceable copies sliceEffect and Generator copies the bonus
		// prefabs, and either would store null if this order were swapped.
		BuildEffects();
		BuildBonuses();

		int chest = BonusGeneratorHandler.CHEST;
		int bamboo = BonusGeneratorHandler.BAMBOO;
		// Arguments after the type are life points and bonus locations: the big chest takes four
		// cuts and drops at two places.
		chestSmall = Element(Host.NewPrefab("chestSmall"), 3.5f, 3.5f, chest, 1, 1).transform;
		chestBig = Element(Host.NewPrefab("chestBig"), 5f, 5f, chest, 4, 2).transform;
		// Each group of four is x, y, width scale and height scale. Two small chests 0.07 wide
		// centred at -0.035 and 0.035 meet at x 0; chests03 sets a third on top at y 0.07, one
		// small chest's height.
		chests01 = Group("chests01", new float[] { -0.035f, 0f, 3.5f, 3.5f,  0.035f, 0f, 3.5f, 3.5f }, chest);
		chests02 = Group("chests02", new float[] { -0.045f, 0f, 5f, 5f,  0.04f, 0f, 3.5f, 3.5f }, chest);
		chests03 = Group("chests03", new float[] { -0.035f, 0f, 3.5f, 3.5f,  0.035f, 0f, 3.5f, 3.5f,  0f, 0.07f, 3.5f, 3.5f }, chest);
		bambooX1 = Element(Host.NewPrefab("bambooX1"), 2.5f, 12f, bamboo, 1, 1).transform;
		// The middle stalk is shorter: scale 10 against 12.
		bambooX3 = Group("bambooX3", new float[] { -0.05f, 0f, 2.5f, 12f,  0f, 0f, 2.5f, 10f,  0.05f, 0f, 2.5f, 12f }, bamboo);
		foxStatue = Element(Host.NewPrefab("foxStatue"), 4f, 6f, BonusGeneratorHandler.FOX_STATUE, 4, 1).transform;
		stoneSmall = Element(Host.NewPrefab("stoneSmall"), 3.5f, 3f, BonusGeneratorHandler.STONE, 4, 1).transform;
		stoneBig = Element(Host.NewPrefab("stoneBig"), 6f, 5f, BonusGeneratorHandler.STONE, 6, 1).transform;
		houseCountry = Element(Host.NewPrefab("houseCountry"), 12f, 10f, BonusGeneratorHandler.HOUSE, 6, 2).transform;
		houseTown = Element(Host.NewPrefab("houseTown"), 12f, 12f, BonusGeneratorHandler.HOUSE, 6, 2).transform;
		sakuraTree = Element(Host.NewPrefab("sakuraTree"), 12f, 14f, BonusGeneratorHandler.SAKURA_TREE, 2, 1).transform;
		bonsaiTree = Element(Host.NewPrefab("bonsaiTree"), 9f, 9f, BonusGeneratorHandler.BONSAI_TREE, 2, 1).transform;
		shrineColumn = Element(Host.NewPrefab("shrineColumn"), 3f, 16f, BonusGeneratorHandler.SHRINE_COLUMN, 4, 1).transform;

		// The glow is a child sprite with its own GlowFx, and its renderer is given to the
		// lantern's BasicElementHandler.
		GameObject lanternObject = Element(Host.NewPrefab("lantern"), 3f, 6f, BonusGeneratorHandler.LANTERN, 2, 1);
		GameObject glow = SceneKit.Sprite("lanternGlow", lanternObject.transform, Vector3.zero, new Vector3(2f, 1.5f, 1f));
		glow.AddComponent<GlowFx>();
		lanternObject.GetComponent<BasicElementHandler>().lanternGlowRenderer = glow.renderer;
		lantern = lanternObject.transform;

		// Each pair is a brick's bottom-centre; brickSpikedSingle02 lifts its single brick 0.15
		// above the root.
		brickSpikedSingle01 = Bricks("brickSpikedSingle01", new float[] { 0f, 0f });
		brickSpikedSingle02 = Bricks("brickSpikedSingle02", new float[] { 0f, 0.15f });
		bricksSpiked01 = Bricks("bricksSpiked01", new float[] { -0.045f, 0f, 0.045f, 0f });
		bricksSpiked02 = Bricks("bricksSpiked02", new float[] { 0f, 0f, 0f, 0.09f });

		// One scale sets both width and height, so enemyT04 at 7 is 0.14 units square.
		enemyT01 = EnemyT("enemyT01", EnemyTerrestrial.ENEMY_T1, 5f);
		enemyT02 = EnemyT("enemyT02", EnemyTerrestrial.ENEMY_T2, 4.5f);
		enemyT03 = EnemyT("enemyT03", EnemyTerrestrial.ENEMY_T3, 5.5f);
		enemyT04 = EnemyT("enemyT04", EnemyTerrestrial.ENEMY_T4, 7f);

		enemyA02 = EnemyA("enemyA02", EnemyAerial.ENEMY_A2, 5f).transform;
		enemyA03 = EnemyA("enemyA03", EnemyAerial.ENEMY_A3, 6f).transform;
		// The placed spear is the one built with the alert text.
		enemyA04 = Spear("enemyA04", true);

		// The A1 enemy lives only inside its generator: the generator prefab gets the vortex
		// sprite and the A1 prefab.
		GameObject generator = Host.NewPrefab("enemyA01Gen");
		GameObject vortex = SceneKit.Sprite("vortex", generator.transform, Vector3.zero, new Vector3(6f, 6f, 6f));
		EnemyA01GeneratorEffect vortexScript = vortex.AddComponent<EnemyA01GeneratorEffect>();
		// The vortex effect starts switched off.
		vortexScript.enabled = false;
		EnemyA01Generator generatorScript = generator.AddComponent<EnemyA01Generator>();
		generatorScript.effectScript = vortexScript;
		generatorScript.enemyA01Prefab = EnemyA("enemyA01", EnemyAerial.ENEMY_A1, 4f).transform;
		enemyA01Gen = generator.transform;
	}

	private static void BuildEffects()
	{
		// Slice and splat are bare sprite prefabs carrying only their effect script.
		GameObject slash = SceneKit.SpritePrefab("sliceEffect");
		sliceEffect = slash.AddComponent<SliceEffect>().transform;

		GameObject splat = SceneKit.SpritePrefab("splatEffect");
		splatEffect = splat.AddComponent<SplatEffect>().transform;

		GameObject jump = Host.NewPrefab("jumpEffect");
		JumpEffect jumpScript = jump.AddComponent<JumpEffect>();
		// Two smoke puffs sit 0.01 left and right of the jump point, both 0.01 up; the script gets
		// both transforms and renderers.
		jumpScript.smoke01Transform = SceneKit.Sprite("smoke01", jump.transform, new Vector3(-0.01f, 0.01f, 0f), Vector3.one).transform;
		jumpScript.smoke02Transform = SceneKit.Sprite("smoke02", jump.transform, new Vector3(0.01f, 0.01f, 0f), Vector3.one).transform;
		jumpScript.smoke01Renderer = jumpScript.smoke01Transform.renderer;
		jumpScript.smoke02Renderer = jumpScript.smoke02Transform.renderer;
		jumpEffect = jump.transform;

		// A particle system in the game; nothing in the code acts on it.
		damageEffect = Host.NewPrefab("damageEffect").transform;

		// The blast: BombEffect sits on a child and removes the blast root when its rings have vanished. The
		// shockwave carries the BOMB collider, which grows with it.
		GameObject blast = Host.NewPrefab("bombBlast");
		// The script sits on a child of the blast root, and the shockwave and the three explosion
		// sprites are its children.
		GameObject effect = SceneKit.Obj("bombEffect", blast.transform, Vector3.zero);
		BombEffect bombScript = effect.AddComponent<BombEffect>();
		GameObject shockWave = SceneKit.Sprite("shockWave", effect.transform, Vector3.zero, Vector3.one);
		shockWave.layer = StageHandler.BOMB;
		SphereCollider blastCollider = shockWave.AddComponent<SphereCollider>();
		// Radius QUAD_HALF matches the quad's half-width in local units, so the sphere keeps the
		// sprite's size at any scale.
		blastCollider.radius = SceneKit.QUAD_HALF;
		blastCollider.isTrigger = true;
		bombScript.shockWaveTransform = shockWave.transform;
		bombScript.shockWaveRenderer = shockWave.renderer;
		bombScript.exp01Transform = SceneKit.Sprite("exp01", effect.transform, Vector3.zero, new Vector3(0.5f, 0.5f, 1f)).transform;
		bombScript.exp02Transform = SceneKit.Sprite("exp02", effect.transform, Vector3.zero, new Vector3(0.5f, 0.5f, 1f)).transform;
		bombScript.exp03Transform = SceneKit.Sprite("exp03", effect.transform, Vector3.zero, new Vector3(0.5f, 0.5f, 1f)).transform;
		bombScript.exp01Renderer = bombScript.exp01Transform.renderer;
		bombScript.exp02Renderer = bombScript.exp02Transform.renderer;
		bombScript.exp03Renderer = bombScript.exp03Transform.renderer;
		bombEffect = blast.transform;

		GameObject link = Host.NewPrefab("soulLinkEffect");
		// The line gets its own material.
		link.AddComponent<LineRenderer>().material = new Material();
		SoulLinkEffect linkScript = link.AddComponent<SoulLinkEffect>();
		// Both link colours are set with alpha 0.
		linkScript.soulLinkColor01 = new Color(0.6f, 0.2f, 1f, 0f);
		linkScript.soulLinkColor02 = new Color(1f, 1f, 1f, 0f);
		soulLinkEffect = link.transform;
	}

	private static void BuildBonuses()
	{
		// A null text means the bonus gets no score-text child.
		soul = Bonus("soul", 5f, BonusGeneratorHandler.SOUL, null);
		coin = Bonus("coin", 3f, BonusGeneratorHandler.COIN, "+100");
		life = Bonus("lifeUp", 3f, BonusGeneratorHandler.LIFE_UP, null);
		powerSword = Bonus("powerSword", 4f, BonusGeneratorHandler.POW_SWORD, "SUPER SWORD");
		powerShuriken = Bonus("powerShuriken", 4f, BonusGeneratorHandler.POW_SHURIKEN, "SUPER STAR");
		powerSandals = Bonus("powerSandals", 4f, BonusGeneratorHandler.POW_SANDALS, "SANDALS");

		// The cat gets a trigger box and a kinematic body.
		GameObject cat = SceneKit.SpritePrefab("luckyCat");
		cat.transform.localScale = new Vector3(4f, 4f, 4f);
		SceneKit.Box(cat, Vector3.zero, Cube(), true);
		SceneKit.Kinematic(cat);
		// The text sits 0.015 up in local units, 0.06 units above the cat's centre at scale 4.
		cat.AddComponent<LuckyCat>().textScore = SceneKit.Text("bonusText", cat.transform, new Vector3(0f, 0.015f, 0f), "+2000");
		luckyCat = cat.transform;

		GameObject god = SceneKit.SpritePrefab("godOfPoverty");
		god.transform.localScale = new Vector3(6f, 6f, 6f);
		// The god gets a trigger box but, unlike the cat, no rigidbody.
		SceneKit.Box(god, Vector3.zero, Cube(), true);
		god.AddComponent<GodOfPoverty>().textMsg = SceneKit.Text("bonusText", god.transform, new Vector3(0f, 0.015f, 0f), "-2000");
		godOfPoverty = god.transform;

		GameObject emitter = Host.NewPrefab("elementEmitter");
		ElementEmitter emitterScript = emitter.AddComponent<ElementEmitter>();
		// The bomb shows no score; each fruit shows "+500".
		emitterScript.bombPrefab = Emitted("bomb", EmittedElementHandler.BOMB_ELEMENT, null);
		emitterScript.fruit01Prefab = Emitted("fruit01", EmittedElementHandler.FRUIT_01_ELEMENT, "+500");
		emitterScript.fruit02Prefab = Emitted("fruit02", EmittedElementHandler.FRUIT_02_ELEMENT, "+500");
		emitterScript.fruit03Prefab = Emitted("fruit03", EmittedElementHandler.FRUIT_03_ELEMENT, "+500");
		elementEmitter = emitter.transform;
	}

	private static Vector3 Cube()
	{
		// 0.02, one full quad: a box of this size under the object's scale matches the sprite's
		// width and height.
		float side = 2f * SceneKit.QUAD_HALF;
		return new Vector3(side, side, side);
	}

	// A sprite that the finger can cut: trigger box (off until the object is seen), kinematic body, SliceHandler.
	private static GameObject Sliceable(GameObject obj, float width, float height, int layer)
	{
		// The quad comes first, so the MeshFilter exists when the handlers look it up afterwards.
		SceneKit.AddQuad(obj);
		// Z takes the height scale, so the cube box is as deep as the sprite is tall.
		obj.transform.localScale = new Vector3(width, height, height);
		obj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		obj.layer = layer;
		SceneKit.Box(obj, Vector3.zero, Cube(), true).enabled = false;
		SceneKit.Kinematic(obj);
		SliceHandler slice = obj.AddComponent<SliceHandler>();
		slice.sliceEffectPrefab = sliceEffect;
		// The slice handler is wired to the slice effect and set to destroy its object.
		slice.autoDestruct = true;
		slice.enabled = false;
		return obj;
	}

	// Where a cut object drops its bonuses: markers spread along the object's width.
	private static BonusGeneratorHandler Generator(GameObject obj, int objectType, int locations)
	{
		// One marker per location, children of obj, so their spacing scales with the object.
		BonusGeneratorHandler generator = obj.AddComponent<BonusGeneratorHandler>();
		generator.objectType = objectType;
		generator.bonusLocations = new Transform[locations];
		for(int i = 0; i < locations; i++)
		{
			// Markers are 0.01 local apart around the centre: 1 location gives x 0, 2 give -0.005
			// and 0.005, 3 give -0.01, 0 and 0.01. The big chest at scale 5 puts its two markers
			// 0.025 units either side.
			float x = (i - (locations - 1) * 0.5f) * SceneKit.QUAD_HALF;
			generator.bonusLocations[i] = SceneKit.Obj("bonusLocation", obj.transform, new Vector3(x, 0f, 0f)).transform;
		}
		generator.soulPrefab = soul;
		generator.coinPrefab = coin;
		generator.lifePrefab = life;
		generator.luckyCatPrefab = luckyCat;
		generator.godOfPovertyPrefab = godOfPoverty;
		generator.elementEmitterPrefab = elementEmitter;
		generator.powerSwordPrefab = powerSword;
		generator.powerShurikenPrefab = powerShuriken;
		generator.powerSandalsPrefab = powerSandals;
		return generator;
	}

	// A chest or piece of scenery: cut until its life points are spent, then drops its bonuses.
	private static GameObject Element(GameObject obj, float width, float height, int objectType, int lifePoints, int locations)
	{
		// Sliceable must run first: the handler fields below take the SliceHandler and MeshFilter
		// it added.
		Sliceable(obj, width, height, StageHandler.SLICE_ELEMENTS);
		BasicElementHandler element = obj.AddComponent<BasicElementHandler>();
		element.elementLifePoints = lifePoints;
		element.sliceScript = obj.GetComponent<SliceHandler>();
		element.bonusScript = Generator(obj, objectType, locations);
		element.objectMeshFilter = obj.GetComponent<MeshFilter>();
		return obj;
	}

	// Several elements on one prefab, each given as x, y of its bottom-centre and its width and height scales; the
	// root's box only spans them for placing and is off, since the root itself is not cut.
	private static Transform Group(string name, float[] items, int objectType)
	{
		GameObject group = Host.NewPrefab(name);
		float side = 2f * SceneKit.QUAD_HALF;
		// Min and max start at the extremes, so the first item sets both; z stays 0 and is
		// replaced below.
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f), max = new Vector3(float.MinValue, float.MinValue, 0f);
		for(int i = 0; i < items.Length; i += 4)
		{
			// Half-extent is scale times 0.01: a 3.5 chest is 0.035 each way.
			Vector3 half = new Vector3(items[i + 2], items[i + 3], 0f) * (side * 0.5f);
			// The given y is the bottom, so the centre is raised by half the height: chests03's
			// top chest at y 0.07 is centred at 0.105.
			Vector3 centre = new Vector3(items[i], items[i + 1] + half.y, 0f);
			// Each piece is a full Element with one life point and one bonus location, named after
			// the group plus its index.
			Element(SceneKit.Obj(name + "_" + (i / 4), group.transform, centre), items[i + 2], items[i + 3], objectType, 1, 1);
			min = Vector3.Min(min, centre - half);
			max = Vector3.Max(max, centre + half);
		}
		// For chests01 the pieces span x -0.07 to 0.07 and y 0 to 0.07, giving a 0.14 by 0.07 box
		// centred at (0, 0.035).
		Vector3 size = max - min;
		// Depth is one quad, 0.02.
		size.z = side;
		SceneKit.Box(group, (min + max) * 0.5f, size, true).enabled = false;
		return group.transform;
	}

	// Spinning spiked bricks (x, y pairs of their bottom-centre), each two levels deep as SpikedBrickHandler needs;
	// the root's box only spans them for placing.
	private static Transform Bricks(string name, float[] places)
	{
		GameObject root = Host.NewPrefab(name);
		// One brick is a quad at scale 4, 0.08 units on a side.
		float side = 4f * 2f * SceneKit.QUAD_HALF;
		// min.y starts at 0, not at the largest float, so the box always reaches down to the
		// root's origin: brickSpikedSingle02's box spans y 0 to 0.23.
		Vector3 min = new Vector3(float.MaxValue, 0f, 0f), max = new Vector3(float.MinValue, float.MinValue, 0f);
		for(int i = 0; i < places.Length; i += 2)
		{
			Vector3 centre = new Vector3(places[i], places[i + 1] + side * 0.5f, 0f);
			GameObject brick = SceneKit.Sprite("spikedBrick", root.transform, centre, new Vector3(4f, 4f, 4f));
			SphereCollider sphere = brick.AddComponent<SphereCollider>();
			// 0.008 local is 0.032 units at scale 4, inside the brick's 0.04 half-width.
			sphere.radius = SceneKit.QUAD_HALF * 0.8f;
			sphere.isTrigger = true;
			// The sphere and the handler both start switched off.
			sphere.enabled = false;
			SpikedBrickHandler brickScript = brick.AddComponent<SpikedBrickHandler>();
			brickScript.objectMeshFilter = brick.GetComponent<MeshFilter>();
			brickScript.damageEffectPrefab = damageEffect;
			brickScript.enabled = false;
			min.x = Mathf.Min(min.x, centre.x - side * 0.5f);
			// max.y still begins at the smallest float, so the first brick sets it.
			max = Vector3.Max(max, centre + new Vector3(side, side, 0f) * 0.5f);
		}
		Vector3 size = max - min;
		size.z = side;
		SceneKit.Box(root, (min + max) * 0.5f, size, true).enabled = false;
		return root.transform;
	}

	private static Transform EnemyT(string name, int enemyType, float scale)
	{
		// Terrestrial enemies share the effects, one bonus location of type ENEMY, and a disabled
		// script.
		GameObject enemy = Sliceable(Host.NewPrefab(name), scale, scale, StageHandler.SLICE_ENEMIES_T);
		EnemyTerrestrial enemyScript = enemy.AddComponent<EnemyTerrestrial>();
		enemyScript.enemyType = enemyType;
		enemyScript.sliceScript = enemy.GetComponent<SliceHandler>();
		enemyScript.bonusScript = Generator(enemy, BonusGeneratorHandler.ENEMY, 1);
		enemyScript.objectMeshFilter = enemy.GetComponent<MeshFilter>();
		enemyScript.jumpEffectPrefab = jumpEffect;
		enemyScript.splatEffectPrefab = splatEffect;
		enemyScript.damageEffectPrefab = damageEffect;
		enemyScript.enabled = false;
		return enemy.transform;
	}

	private static GameObject EnemyA(string name, int enemyType, float scale)
	{
		// Aerial enemies go on their own slice layer, which the spears share.
		GameObject enemy = Sliceable(Host.NewPrefab(name), scale, scale, StageHandler.SLICE_ENEMIES_A);
		EnemyAerial enemyScript = enemy.AddComponent<EnemyAerial>();
		enemyScript.enemyType = enemyType;
		enemyScript.sliceScript = enemy.GetComponent<SliceHandler>();
		enemyScript.bonusScript = Generator(enemy, BonusGeneratorHandler.ENEMY, 1);
		enemyScript.objectMeshFilter = enemy.GetComponent<MeshFilter>();
		enemyScript.splatEffectPrefab = splatEffect;
		enemyScript.damageEffectPrefab = damageEffect;
		enemyScript.enabled = false;
		// The generator throws A1 with a force: a free body that floats.
		if(enemyType == EnemyAerial.ENEMY_A1)
			enemy.rigidbody.isKinematic = false;
		else if(enemyType == EnemyAerial.ENEMY_A2)
		{
			// A2's aura is a hidden child sprite; the script gets its renderer and the soul-link
			// prefab.
			GameObject aura = SceneKit.Sprite("aura", enemy.transform, Vector3.zero, new Vector3(1.6f, 1.6f, 1f));
			aura.renderer.enabled = false;
			enemyScript.enemyA2AuraRenderer = aura.renderer;
			enemyScript.soulLinkEffectPrefab = soulLinkEffect;
		}
		else
			enemyScript.tenguSpearPrefab = Spear("tenguSpear", false);
		return enemy;
	}

	// A flying spear; the one a platform places warns of itself with an alert that enters the view first.
	private static Transform Spear(string name, bool alert)
	{
		// Scale 8 by 2 makes the spear 0.16 by 0.04 units.
		GameObject spear = Sliceable(Host.NewPrefab(name), 8f, 2f, StageHandler.SLICE_ENEMIES_A);
		TenguSpear spearScript = spear.AddComponent<TenguSpear>();
		spearScript.spearDefaultSpeed = 0.4f;
		spearScript.sliceScript = spear.GetComponent<SliceHandler>();
		spearScript.auraTransform = SceneKit.Sprite("aura", spear.transform, Vector3.zero, new Vector3(1.2f, 1.6f, 1f)).transform;
		spearScript.damageEffectPrefab = damageEffect;
		spearScript.enabled = false;
		if(alert)
		{
			// Turned with the spear, so local +x is to its left.
			TextMesh alertText = SceneKit.Text("textAlert", spear.transform, new Vector3(0.04f, 0f, 0f), "!");
			Transform alertAura = SceneKit.Sprite("textAura", spear.transform, new Vector3(0.04f, 0f, 0f), new Vector3(0.3f, 1.2f, 1f)).transform;
			// TextAlert sits on the text itself and starts off; the spear also holds both
			// transforms.
			TextAlert alertScript = alertText.gameObject.AddComponent<TextAlert>();
			alertScript.textAlertTransform = alertText.transform;
			alertScript.textAuraTransform = alertAura;
			alertScript.enabled = false;
			spearScript.textAlertTransform = alertText.transform;
			spearScript.textAuraTransform = alertAura;
		}
		return spear.transform;
	}

	// Soul, coin, life and power-ups; the ones that show a score text get it as a child.
	private static Transform Bonus(string name, float scale, int bonusType, string text)
	{
		// Bonuses are not Sliceable: no rotation, no slice layer, no rigidbody, only a trigger
		// sphere the size of the sprite.
		GameObject bonus = SceneKit.SpritePrefab(name);
		bonus.transform.localScale = new Vector3(scale, scale, scale);
		SphereCollider sphere = bonus.AddComponent<SphereCollider>();
		sphere.radius = SceneKit.QUAD_HALF;
		sphere.isTrigger = true;
		BonusHandler bonusScript = bonus.AddComponent<BonusHandler>();
		bonusScript.bonusType = bonusType;
		bonusScript.objectMeshFilter = bonus.GetComponent<MeshFilter>();
		if(text != null)
			bonusScript.textScore = SceneKit.Text("bonusText", bonus.transform, new Vector3(0f, 0.015f, 0f), text);
		return bonus.transform;
	}

	// Fruit and the bomb that an emitter throws up; they are cut like the rest.
	private static Transform Emitted(string name, int elementType, string text)
	{
		GameObject element = Sliceable(Host.NewPrefab(name), 3.5f, 3.5f, StageHandler.SLICE_ELEMENTS);
		// Sliceable left the box off; emitted elements turn it back on at once, though their
		// SliceHandler still starts disabled.
		element.collider.enabled = true;
		EmittedElementHandler elementScript = element.AddComponent<EmittedElementHandler>();
		elementScript.elementType = elementType;
		elementScript.sliceScript = element.GetComponent<SliceHandler>();
		// Emitted elements get no bonus generator, only the jump, bomb and splat effects.
		elementScript.jumpEffectPrefab = jumpEffect;
		elementScript.bombEffectPrefab = bombEffect;
		elementScript.splatEffectPrefab = splatEffect;
		if(text != null)
			elementScript.textScore = SceneKit.Text("bonusText", element.transform, new Vector3(0f, 0.015f, 0f), text);
		return element.transform;
	}
}
