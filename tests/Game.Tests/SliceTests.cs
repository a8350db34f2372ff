/*
 * SliceJobTests starts the Android build out of process with a prefs file preset to hints off, and
 * prefixes every script with the logo swipe at 7 s. It reads the output back as a list of
 * listings, one per screen line, each closed by its music line; X pulls an object's x out of a
 * listing so positions at two times can be compared. SliceRulesTests builds small scenes of
 * GameObjects in this process, calls the components' Awake, Update and trigger methods directly,
 * and checks the static score, life and player fields, setting some player statics back at the
 * end.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The jobs of slicing, enemies, throwing stars and bonuses, each through the program as started, on Android at
// 1280x720 with the how-to hints off. The logo is cut at 7 s; the player runs from 11.4 s on the platform whose top is
// at y 240; the jump button is at (92, 120). A seed fixes the level, so the jump times are those of its platforms.
public class SliceJobTests
{
	const string Start = "7 swipe 500 520 1150 400 0.3\n";

	/// <summary>
	/// Each call writes a fresh temp prefs file, so no run sees settings saved by another.
	/// </summary>
	static string Run(int seed, string input)
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "first_launch=1\nhowToOn=0\n");
		return GameRun.Run("--platform Android --seed " + seed, Start + input, prefs);
	}

	/// <summary>
	/// Each jump is a 0.05 s tap on the jump button with finger 1, so it can fall inside a running
	/// swipe, as the star test's jump at 13.86 s does during its swipe from 11.5 s to 15.1 s.
	/// </summary>
	static string Jumps(params double[] times)
	{
		string input = "";
		foreach(double t in times)
			input += System.FormattableString.Invariant($"{t} touch 1 began 92 120\n{t + 0.05} touch 1 ended 92 120\n");
		return input;
	}

	// What each `screen` line listed, in order (a listing ends with the music line).
	static List<string> Screens(string output)
	{
		List<string> screens = new List<string>();
		string screen = "";
		// Everything printed before a screen's music line joins that listing, so shown[0] also
		// holds the start-up log and any state changes before the first screen. The music line
		// itself goes into no listing, and text after the last one is dropped.
		foreach(string line in output.Split('\n'))
			if(line.StartsWith("music:"))
			{
				screens.Add(screen);
				screen = "";
			}
			else
				screen += line + "\n";
		return screens;
	}

	/// <summary>
	/// Counts non-overlapping matches: n pieces mean n - 1 matches, so two clones give three pieces
	/// and a count of 2.
	/// </summary>
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

	// Sweeps over the ground from the right as the first platform's scenery comes in.
	const string Sweeps = "12.9 swipe 1280 330 650 260 0.12\n13.15 swipe 1280 330 650 260 0.12\n"
		+ "13.4 swipe 1280 330 650 260 0.12\n13.65 swipe 1280 330 650 260 0.12\n";

	[Fact]
	public void SweepsCutChestsAndEnemiesInTwoAnArmouredChestTakesTwoCutsAndTheComboScores()
	{
		// Listings at 13.05, 13.2 and 14.05 s fall after the first sweep (12.9 to 13.02 s), during
		// the second, and after the upward cut at 13.9 s.
		List<string> screens = Screens(Run(90, Sweeps + "13.9 swipe 1000 680 1110 560 0.08\n"
			+ "13.05 screen\n13.2 screen\n14.05 screen\n14.1 quit\n"));

		Assert.Contains("chestBig(Clone) [", screens[0]);			// the first cut only slashes the big chest
		Assert.DoesNotContain("chestBig(Clone)(Clone)", screens[0]);
		Assert.Equal(2, Count(screens[1], "chestBig(Clone)(Clone) ["));	// the second splits it
		Assert.Contains("bomb(Clone)(Clone) [", screens[2]);		// it dropped an emitter, whose bomb is cut
		Assert.Contains("shockWave [", screens[2]);				// and blows up
		Assert.Contains("soul(Clone) [", screens[2]);
		// A missing entry leaves an empty group and int.Parse throws; passing the listing as the
		// message prints it when a check fails.
		Match combo = Regex.Match(screens[2], "textCombo \\[[^]]*\\] \"x(\\d+)\"");
		Assert.True(int.Parse(combo.Groups[1].Value) >= 5, screens[2]);
		Match score = Regex.Match(screens[2], "textScore \\[[^]]*\\] \"(\\d+)\"");
		Assert.True(int.Parse(score.Groups[1].Value) > int.Parse(combo.Groups[1].Value), screens[2]);
	}

	/// <summary>
	/// Gives the x of the first entry named name followed by " [", minus sign allowed; a name
	/// missing from the listing makes int.Parse throw on an empty string.
	/// </summary>
	static int X(string screen, string name) { return int.Parse(Regex.Match(screen, Regex.Escape(name) + " \\[(-?\\d+),").Groups[1].Value); }

	[Fact]
	public void EnemiesWalkAndFlyAtThePlayerAndThreeTouchesEndTheRun()
	{
		string screens = "";
		// Screens every 0.25 s from 14 to 23 s give 37 listings; 0.25 adds exactly in binary, so t
		// reaches 23 itself. With the 13.5 s listing first, shown[0] is 13.5 s and shown[1] is 14
		// s.
		for(double t = 14; t <= 23; t += 0.25)
			screens += System.FormattableString.Invariant($"{t} screen\n");
		string output = Run(3, Jumps(13.86, 15.98, 20.3) + "13.5 screen\n" + screens + "23.5 quit\n");
		List<string> shown = Screens(output);

		// The runner closes in faster than the chest beside it scrolls; the vortex throws its two flyers 0.6 s apart.
		Assert.True(X(shown[0], "enemyT01(Clone)") - X(shown[1], "enemyT01(Clone)") > X(shown[0], "chestSmall(Clone)") - X(shown[1], "chestSmall(Clone)"));
		Assert.Contains("vortex [", shown[0]);
		Assert.Equal(1, Count(shown[0], "enemyA01(Clone) ["));
		Assert.Equal(2, Count(shown[1], "enemyA01(Clone) ["));
		// Game over while the player still stands on its platform: the touches, not a fall, ended it.
		string before = Screens(output.Substring(0, output.IndexOf("INGAME_STATE-UPDATE_STATE -> 5:ENTER_STATE")))[^1];
		// A player y of 200 to 299 matches only the standing height at the platform top at 240.
		Assert.Matches("player\\(Clone\\) \\[\\d+,2[0-9]{2} ", before);
	}

	[Fact]
	public void AnEmptySwordThrowsStarsThatKillAndTheirSoulsRechargeIt()
	{
		// The 3.6 s swipe slashes along the bottom from 11.5 s to 15.1 s until the sword runs out;
		// the listings come at 15.25, 17 and 27.5 s, then a tap at 27.6 s and a last listing at
		// 27.8 s.
		string output = Run(3, "11.5 swipe 300 690 1250 660 3.6\n" + Jumps(13.86, 15.98, 20.3, 25.17)
			+ "15.25 screen\n17 screen\n27.5 screen\n27.6 touch 0 began 640 650\n27.65 touch 0 ended 640 650\n27.8 screen\n27.9 quit\n");
		List<string> shown = Screens(output);

		Assert.Contains("arm [", shown[0]);					// the throwing arm: the sword ran out
		// The soul must sit at the runner's exact x in the same listing.
		Assert.Contains("soul(Clone) [" + X(shown[0], "enemyT01(Clone)") + ",", shown[0]);	// a star killed the runner
		Assert.Contains("shuriken(Clone) [", shown[1]);
		Assert.Contains("\"CHARGED!\"", shown[2]);				// souls brought the charge back
		Assert.DoesNotContain("arm [", shown[3]);				// and a touch takes the sword again
	}

	[Fact]
	public void ACutChestDropsAnEmitterWhoseFruitIsCutForItsPoints()
	{
		// After the four sweeps, the cut at 13.85 s rises through the fruit of the dropped
		// emitter, and the 13.95 s listing is checked.
		List<string> shown = Screens(Run(3, Sweeps + "13.85 swipe 1050 680 1200 540 0.08\n13.95 screen\n14 quit\n"));

		Assert.Equal(2, Count(shown[0], "fruit03(Clone)(Clone) ["));
		Assert.Contains("bonusText", shown[0]);
		Assert.Contains("\"+500\"", shown[0]);
		Assert.Contains("splatEffect(Clone) [", shown[0]);
	}
}

// The rules that slicing, enemies and bonuses rest on, through the game's own code in this process.
[Collection("in-process")]
public class SliceRulesTests
{
	// Frames of the game's clock, so the timers in Update run.
	static void Frames(int count, System.Action update)
	{
		Time.Advance();
		for(int i = 0; i < count; i++)
			update();
	}

	/// <summary>
	/// A stone with 4 life points cut at normal sword damage drops to 2, stays live and leaves only
	/// a slash clone under the platform. A super-sword cut then splits it into two stone clones,
	/// deactivates it and adds ELEMENT_SCORE. Each cut follows 13 slice updates, and swordDamage is
	/// static, so it is set back at the end.
	/// </summary>
	[Fact]
	public void AnArmouredCutOnlyShowsTheSlashAndGivesTheCutBackTheSuperSwordSplitsAtOnce()
	{
		LoopHandler.enableSound = 0;
		ScoreHandler.textComboTransform = new GameObject("textCombo").transform;
		Transform platform = new GameObject("platform").transform;
		GameObject stone = SceneKit.Sprite("stone", platform, Vector3.zero, Vector3.one);
		SceneKit.Box(stone, Vector3.zero, new Vector3(0.02f, 0.02f, 0.02f), true);
		stone.AddComponent<Rigidbody>();
		SliceHandler slice = stone.AddComponent<SliceHandler>();
		slice.sliceEffectPrefab = SceneKit.Sprite("slash", null, Vector3.zero, Vector3.one).transform;
		BasicElementHandler element = stone.AddComponent<BasicElementHandler>();
		element.elementLifePoints = 4;
		slice.Awake();
		element.Awake();
		PlayerHandler.swordDamage = PlayerHandler.SWORD_DMG;

		Frames(13, slice.Update);
		slice.SliceObject(new Vector3(0f, -1f, 0f));
		Assert.Equal(2, element.elementLifePoints);
		Assert.Equal(1, slice.sliceCount);
		Assert.Equal(SliceHandler.LIVE_OBJECT, slice.sliceState);
		Assert.Contains("slash(Clone)", Children(platform));

		PlayerHandler.swordDamage = PlayerHandler.SUPER_SWORD_DMG;
		float score = ScoreHandler.currentScore;
		Frames(13, slice.Update);
		slice.SliceObject(new Vector3(0f, -1f, 0f));
		Assert.Equal(SliceHandler.SLICED_OBJECT, slice.sliceState);
		Assert.Equal(2, Children(platform).FindAll(name => name == "stone(Clone)").Count);
		Assert.False(stone.activeSelf);
		Assert.Equal(score + BasicElementHandler.ELEMENT_SCORE, ScoreHandler.currentScore);
		PlayerHandler.swordDamage = PlayerHandler.SWORD_DMG;
	}

	/// <summary>
	/// Only the children themselves, in the order parent.children gives them, not their own
	/// children.
	/// </summary>
	static List<string> Children(Transform parent)
	{
		List<string> names = new List<string>();
		foreach(Transform child in parent.children)
			names.Add(child.gameObject.name);
		return names;
	}

	// One bonus location rolled with Random.Range(0, 101) == roll; the names of what it dropped.
	static List<string> Drop(int objectType, int roll)
	{
		// Searches seeds from 0 for one whose first Range(0, 101) equals roll, then reseeds with
		// it so GenerateBonus's first draw repeats that roll; the loop has no bound, so it returns
		// only if some seed gives the roll.
		for(int seed = 0; ; seed++)
		{
			Random.Seed(seed);
			if(Random.Range(0, 101) == roll)
			{
				Random.Seed(seed);
				break;
			}
		}
		// Each prefab is a bare GameObject named for its bonus, so every drop shows up as a clone
		// name such as soul(Clone); removing "chest" leaves only the drops.
		Transform platform = new GameObject("platform").transform;
		GameObject chest = new GameObject("chest");
		chest.transform.parent = platform;
		BonusGeneratorHandler generator = chest.AddComponent<BonusGeneratorHandler>();
		generator.objectType = objectType;
		generator.bonusLocations = new[] { new GameObject("location").transform };
		generator.soulPrefab = new GameObject("soul").transform;
		generator.coinPrefab = new GameObject("coin").transform;
		generator.lifePrefab = new GameObject("life").transform;
		generator.luckyCatPrefab = new GameObject("cat").transform;
		generator.godOfPovertyPrefab = new GameObject("god").transform;
		generator.elementEmitterPrefab = new GameObject("emitter").transform;
		generator.powerSwordPrefab = new GameObject("sword").transform;
		generator.powerShurikenPrefab = new GameObject("star").transform;
		generator.powerSandalsPrefab = new GameObject("sandals").transform;

		generator.GenerateBonus();

		List<string> dropped = Children(platform);
		dropped.Remove("chest");
		return dropped;
	}

	/// <summary>
	/// Traced bands below full life: 13 drops nothing, 14 a soul, 73 a coin, 94 an emitter, and 75
	/// falls in the life band.
	/// </summary>
	[Fact]
	public void AChestRollsItsBandsAndTimedBonusesWaitForTheirTimers()
	{
		int chest = BonusGeneratorHandler.CHEST;
		PlayerHandler.lifePoints = PlayerHandler.MAX_LIFE_POINTS - 1;
		Assert.Empty(Drop(chest, 13));
		Assert.Equal(new[] { "soul(Clone)" }, Drop(chest, 14));
		Assert.Equal(new[] { "coin(Clone)" }, Drop(chest, 73));
		Assert.Equal(new[] { "emitter(Clone)" }, Drop(chest, 94));

		// Below full life 74..78 is the life band; its timer must have run the level's TTL, and restarts.
		BonusGeneratorHandler.lifeUpTimer = 0;
		Assert.Empty(Drop(chest, 75));
		// A timer of exactly BONUS_LIFE_TTL is enough for the life to drop.
		BonusGeneratorHandler.lifeUpTimer = LevelConfigurator.BONUS_LIFE_TTL;
		Assert.Equal(new[] { "life(Clone)" }, Drop(chest, 75));
		Assert.Equal(0f, BonusGeneratorHandler.lifeUpTimer);

		// At full life the band goes to the lucky cat.
		PlayerHandler.lifePoints = PlayerHandler.MAX_LIFE_POINTS;
		BonusGeneratorHandler.luckyCatTimer = LevelConfigurator.BONUS_CAT_TTL;
		Assert.Equal(new[] { "cat(Clone)" }, Drop(chest, 75));
	}

	/// <summary>
	/// Rolls 0, 1 and 100 are the band edges; only 0 gives nothing.
	/// </summary>
	[Fact]
	public void AnEnemyDropsASoulOnEveryRollButZero()
	{
		Assert.Empty(Drop(BonusGeneratorHandler.ENEMY, 0));
		Assert.Equal(new[] { "soul(Clone)" }, Drop(BonusGeneratorHandler.ENEMY, 1));
		Assert.Equal(new[] { "soul(Clone)" }, Drop(BonusGeneratorHandler.ENEMY, 100));
	}

	/// <summary>
	/// The player's collider carries the PLAYER layer. At full life the first touch costs one point
	/// and sets the damaged flag, and a second touch while damaged costs nothing. With the flag
	/// cleared and tiger mode on, a touch costs 4 × TIGER_EAT_RECHARGE of charge instead of a life,
	/// compared to 5 decimal places.
	/// </summary>
	[Fact]
	public void ATouchCostsOneLifeThenTheDamagedWindowShieldsAndTheTigerPaysInCharge()
	{
		LoopHandler.enableSound = 0;
		Transform platform = new GameObject("platform").transform;
		GameObject bricks = SceneKit.Obj("bricks", platform, Vector3.zero);
		GameObject brick = SceneKit.Sprite("spikedBrick", bricks.transform, Vector3.zero, Vector3.one);
		brick.AddComponent<SphereCollider>();
		SpikedBrickHandler spikes = brick.AddComponent<SpikedBrickHandler>();
		spikes.objectMeshFilter = brick.GetComponent<MeshFilter>();
		spikes.damageEffectPrefab = new GameObject("damageEffect").transform;
		spikes.Awake();
		GameObject player = new GameObject("playerCollider");
		player.layer = StageHandler.PLAYER;
		Collider hit = player.AddComponent<SphereCollider>();

		PlayerHandler.playerState = PlayerHandler.LIVE;
		PlayerHandler.lifePoints = PlayerHandler.MAX_LIFE_POINTS;
		PlayerHandler.isPlayerDamaged = PlayerHandler.tigerModeOn = PlayerHandler.isPostTigerMode = false;
		spikes.OnTriggerEnter(hit);
		Assert.Equal(PlayerHandler.MAX_LIFE_POINTS - 1, PlayerHandler.lifePoints);
		Assert.True(PlayerHandler.isPlayerDamaged);
		spikes.OnTriggerEnter(hit);
		Assert.Equal(PlayerHandler.MAX_LIFE_POINTS - 1, PlayerHandler.lifePoints);

		PlayerHandler.isPlayerDamaged = false;
		PlayerHandler.tigerModeOn = true;
		PlayerHandler.tigerCharge = 1f;
		spikes.OnTriggerEnter(hit);
		Assert.Equal(PlayerHandler.MAX_LIFE_POINTS - 1, PlayerHandler.lifePoints);
		Assert.Equal(1f - 4 * PlayerHandler.TIGER_EAT_RECHARGE, PlayerHandler.tigerCharge, 5);
		PlayerHandler.tigerModeOn = false;
		// The statics are set back so later in-process tests start without a live player or tiger
		// mode.
		PlayerHandler.playerState = PlayerHandler.NONE;
	}

	[Fact]
	public void AHitTintsThePlayerRedForOneSecondThenItCanBeHitAgain()
	{
		LoopHandler.enableSound = 0;
		GameObject player = SceneKit.Sprite("player", null, Vector3.zero, Vector3.one);
		PlayerHandler hero = player.AddComponent<PlayerHandler>();
		hero.playerMeshFilter = player.GetComponent<MeshFilter>();
		hero.armMeshFilter = SceneKit.Sprite("arm", player.transform, Vector3.zero, Vector3.one).GetComponent<MeshFilter>();
		hero.auraRenderer = SceneKit.Sprite("aura", player.transform, Vector3.zero, Vector3.one).renderer;
		hero.textCharged = SceneKit.Text("textCharged", player.transform, Vector3.zero, "");
		hero.textCheckpoint = SceneKit.Text("textCheckpoint", player.transform, Vector3.zero, "");
		hero.leavesEffectPrefab = new GameObject("leavesEffect").transform;
		SceneKit.Box(player, Vector3.zero, new Vector3(0.02f, 0.02f, 0.02f), false);
		hero.Awake();
		hero.Start();
		PlayerHandler.playerState = PlayerHandler.LIVE;
		PlayerHandler.isPlayerDamaged = true;

		// Trace: after 1 update the sprite is tinted (1, 0.15, 0), after 59 the flag still holds,
		// and after 61 it is cleared and white, so the window ends at the 60th or 61st update.
		Frames(1, hero.Update);
		Assert.Equal(new Color(1f, 0.15f, 0f, 1f), player.renderer.material.color);
		Frames(58, hero.Update);
		Assert.True(PlayerHandler.isPlayerDamaged);
		Frames(2, hero.Update);
		Assert.False(PlayerHandler.isPlayerDamaged);
		Assert.Equal(Color.white, player.renderer.material.color);
		PlayerHandler.playerState = PlayerHandler.NONE;
	}

	/// <summary>
	/// Marking the bomb's slice handler as sliced and running one bomb update must hide the bomb
	/// and leave an active blast clone, found by name. The clone's collider, on the BOMB layer from
	/// its prefab, is then passed to an aerial enemy's trigger, with playerState LIVE for the hit.
	/// </summary>
	[Fact]
	public void ACutBombsBlastOutlivesTheBombAndKillsAnEnemyItReaches()
	{
		LoopHandler.enableSound = 0;
		Transform platform = new GameObject("platform").transform;
		GameObject bomb = SceneKit.Sprite("bomb", platform, Vector3.zero, Vector3.one);
		SceneKit.Box(bomb, Vector3.zero, new Vector3(0.02f, 0.02f, 0.02f), true);
		SliceHandler slice = bomb.AddComponent<SliceHandler>();
		EmittedElementHandler bombScript = bomb.AddComponent<EmittedElementHandler>();
		bombScript.elementType = EmittedElementHandler.BOMB_ELEMENT;
		bombScript.sliceScript = slice;
		GameObject blastPrefab = new GameObject("blast");
		blastPrefab.layer = StageHandler.BOMB;
		blastPrefab.AddComponent<SphereCollider>();
		bombScript.bombEffectPrefab = blastPrefab.transform;
		bombScript.Awake();

		slice.sliceState = SliceHandler.SLICED_OBJECT;
		Frames(1, bombScript.Update);
		Assert.False(bomb.activeSelf);
		GameObject blast = GameObject.Find("blast(Clone)");
		Assert.NotNull(blast);
		Assert.True(blast.activeInHierarchy);

		GameObject enemy = SceneKit.Sprite("enemyA01", platform, Vector3.zero, Vector3.one);
		SceneKit.Box(enemy, Vector3.zero, new Vector3(0.02f, 0.02f, 0.02f), true);
		EnemyAerial enemyScript = enemy.AddComponent<EnemyAerial>();
		enemyScript.sliceScript = enemy.AddComponent<SliceHandler>();
		enemyScript.objectMeshFilter = enemy.GetComponent<MeshFilter>();
		enemyScript.Awake();
		PlayerHandler.playerState = PlayerHandler.LIVE;
		// Kills and score are read first because these statics carry over from earlier tests.
		int kills = ScoreHandler.killsCount;
		float score = ScoreHandler.currentScore;
		enemyScript.OnTriggerEnter(blast.GetComponent<SphereCollider>());
		Assert.Equal(kills + 1, ScoreHandler.killsCount);
		Assert.Equal(score + EnemyAerial.ENEMY_A1_SCORE, ScoreHandler.currentScore);
		PlayerHandler.playerState = PlayerHandler.NONE;
	}
}
