/*
 * Plays the game's music and sound effects through two AudioSources that a scene object hands over
 * in Awake and that are kept in static fields, so any code can call the static methods. Clips are
 * loaded from Resources by LoadMenuAssets and LoadInGameAssets and released by the matching Unload
 * methods; playing a clip before its load call plays a null clip. Music changes are not applied at
 * once: PlayMusic, PauseMusic and StopMusic only set fadeState (and currentMusic), and Update
 * ramps the volume and swaps, plays, pauses or stops the clip. Three effects are rate-limited by
 * timers that PlaySoundFX resets and Update advances.
 */
using UnityEngine;

[System.Serializable]
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Music IDs and sound-effect IDs overlap in value (MENU_MUSIC and UI_BUTTON_PRESSED are both
	/// 0) because they are only read by different methods: PlayMusic for the first pair,
	/// PlaySoundFX for the rest.
	/// </summary>
	public static int MENU_MUSIC = 0;
	public static int INGAME_MUSIC = 1;
	public static int UI_BUTTON_PRESSED = 0;
	public static int UI_CLEAR_DATA = 1;
	public static int JUMP = 2;
	public static int JUMP_POW = 26;
	public static int SWORD_SLICE = 3;
	public static int SWORD_SWOSH = 4;
	public static int SWORD_POW_SWOSH = 25;
	public static int SWORD_HIT = 5;
	public static int SHURIKEN_SHOOT = 6;
	public static int SHURIKEN_HIT = 7;
	public static int SHURIKEN_POW_HIT = 24;
	public static int SQUASH = 8;
	public static int BOMB_EXPLODE = 9;
	public static int CRASH_BAMBOO = 10;
	public static int CRASH_CHEST = 11;
	public static int CRASH_TREE = 12;
	public static int CRASH_HOUSE = 13;
	public static int CRASH_STONE = 14;
	public static int TIGER_RUN = 15;
	public static int TIGER_GROWL = 16;
	public static int POWER_UP = 17;
	public static int PLAYER_HIT = 18;
	public static int PLAYER_DEAD = 19;
	public static int BONUS_CAT = 20;
	public static int BONUS_COIN = 21;
	public static int BONUS_LIFE = 22;
	public static int BONUS_POVERTY_GOD = 23;
	/// <summary>
	/// Minimum gaps, in seconds, between two plays of the same throttled effect, measured by the
	/// matching timer below.
	/// </summary>
	public static float SWORD_SWOSH_SFX_TTL = 0.18f;
	public static float SWORD_POW_SWOSH_SFX_TTL = 0.45f;
	public static float CRASH_CHEST_SFX_TTL = 0.25f;
	public static float TIGER_RUN_SFX_TTL = 0.4f;
	/// <summary>
	/// Sentinel shared by fadeState (no fade running) and currentMusic (no clip swap pending).
	/// </summary>
	public static int NONE = -1;
	public static int MUSIC_FADE_IN = 0;
	public static int MUSIC_FADE_OUT_THEN_PLAY = 1;
	public static int MUSIC_FADE_OUT_THEN_PAUSE = 2;
	public static int MUSIC_FADE_OUT_THEN_STOP = 3;
	/// <summary>
	/// Public so other code can read it; Update acts on it every frame, and a new PlayMusic,
	/// PauseMusic or StopMusic call replaces a fade still in progress.
	/// </summary>
	public static int fadeState;
	/// <summary>
	/// Clip to put on the music source once a fade-out finishes; NONE leaves the current clip in
	/// place.
	/// </summary>
	private static int currentMusic;
	/// <summary>
	/// Fade-in target, taken from the music source's volume in Awake.
	/// </summary>
	private static float defaultMusicVolume = 1f;
	private static AudioSource aSourceMusic;
	private static AudioSource aSourceSounds;
	private static AudioClip menuMusicClip;
	private static AudioClip inGameMusicClip;
	private static AudioClip uiButtonPressedSFX;
	private static AudioClip uiClearDataSFX;
	private static AudioClip jumpSFX;
	private static AudioClip jumpPowSFX;
	private static AudioClip swordSliceSFX;
	private static AudioClip swordSwosh01SFX;
	private static AudioClip swordSwosh02SFX;
	private static AudioClip swordSwosh03SFX;
	private static AudioClip swordPowSwoshSFX;
	private static AudioClip swordHit01SFX;
	private static AudioClip swordHit02SFX;
	private static AudioClip swordHit03SFX;
	private static AudioClip shurikenShootSFX;
	private static AudioClip shurikenHitSFX;
	private static AudioClip shurikenPowHitSFX;
	private static AudioClip squash01SFX;
	private static AudioClip squash02SFX;
	private static AudioClip squash03SFX;
	private static AudioClip bombExplodeSFX;
	private static AudioClip crashBamboo01SFX;
	private static AudioClip crashBamboo02SFX;
	private static AudioClip crashBamboo03SFX;
	private static AudioClip crashBamboo04SFX;
	private static AudioClip crashChestSFX;
	private static AudioClip crashTreeSFX;
	private static AudioClip crashHouseSFX;
	private static AudioClip crashStoneSFX;
	private static AudioClip tigerRunSFX;
	private static AudioClip tigerGrowlSFX;
	private static AudioClip powerUpSFX;
	private static AudioClip playerHitSFX;
	private static AudioClip playerDeadSFX;
	private static AudioClip bonusCatSFX;
	private static AudioClip bonusCoinSFX;
	private static AudioClip bonusLifeUpSFX;
	private static AudioClip bonusPovertyGodSFX;
	/// <summary>
	/// Seconds since the effect last played, or -1 if it has not played since the last reset;
	/// Update advances a timer only while it is below its TTL.
	/// </summary>
	private static float swordSwoshTimer = -1f;
	private static float crashChestTimer = -1f;
	private static float tigerRunTimer = -1f;
	/// <summary>
	/// Assigned in the inspector and copied into the static fields in Awake; with several
	/// instances, the last Awake wins.
	/// </summary>
	public AudioSource ASMusic;
	public AudioSource ASSounds;

	/// <summary>
	/// Resets fade and pending-music state and records the inspector volume as the level every
	/// fade-in returns to, so the music source must be set before this runs.
	/// </summary>
	public virtual void Awake()
	{
		AudioManager.fadeState = AudioManager.NONE;
		AudioManager.currentMusic = AudioManager.NONE;
		AudioManager.aSourceMusic = this.ASMusic;
		AudioManager.aSourceSounds = this.ASSounds;
		AudioManager.defaultMusicVolume = AudioManager.aSourceMusic.volume;
	}

	/// <summary>
	/// Loads the music and effects used on menus; the null checks skip clips that are still loaded,
	/// so calling this again costs nothing.
	/// </summary>
	public static void LoadMenuAssets()
	{
		if (AudioManager.menuMusicClip == null)
		{
			AudioManager.menuMusicClip = (AudioClip)Resources.Load("Audio/intro3.6");
		}
		if (AudioManager.uiButtonPressedSFX == null)
		{
			// The button sound reuses the bamboo crash resource path.
			AudioManager.uiButtonPressedSFX = (AudioClip)Resources.Load("Audio/SFX/crash_bamboo03");
		}
		// Loaded without a null check, because UnloadMenuAssets clears this clip; it uses the same
		// resource as the extra-life effect.
		AudioManager.uiClearDataSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_life");
		if (AudioManager.swordSliceSFX == null)
		{
			AudioManager.swordSliceSFX = (AudioClip)Resources.Load("Audio/SFX/sword_slice");
		}
		if (AudioManager.swordSwosh01SFX == null)
		{
			AudioManager.swordSwosh01SFX = (AudioClip)Resources.Load("Audio/SFX/sword_swosh01");
		}
		if (AudioManager.swordSwosh02SFX == null)
		{
			AudioManager.swordSwosh02SFX = (AudioClip)Resources.Load("Audio/SFX/sword_swosh02");
		}
		if (AudioManager.swordSwosh03SFX == null)
		{
			AudioManager.swordSwosh03SFX = (AudioClip)Resources.Load("Audio/SFX/sword_swosh03");
		}
		if (AudioManager.swordHit01SFX == null)
		{
			AudioManager.swordHit01SFX = (AudioClip)Resources.Load("Audio/SFX/sword_hit01");
		}
		if (AudioManager.swordHit02SFX == null)
		{
			AudioManager.swordHit02SFX = (AudioClip)Resources.Load("Audio/SFX/sword_hit02");
		}
		if (AudioManager.swordHit03SFX == null)
		{
			AudioManager.swordHit03SFX = (AudioClip)Resources.Load("Audio/SFX/sword_hit03");
		}
	}

	/// <summary>
	/// Loads the in-game music and every effect used only during play. Only the music clip is
	/// checked for null; the effects are reloaded on each call.
	/// </summary>
	public static void LoadInGameAssets()
	{
		if (AudioManager.inGameMusicClip == null)
		{
			AudioManager.inGameMusicClip = (AudioClip)Resources.Load("Audio/tema2.1_A_final");
		}
		AudioManager.jumpSFX = (AudioClip)Resources.Load("Audio/SFX/jump");
		AudioManager.jumpPowSFX = (AudioClip)Resources.Load("Audio/SFX/jump_pow");
		AudioManager.swordPowSwoshSFX = (AudioClip)Resources.Load("Audio/SFX/sword_pow_swosh");
		AudioManager.shurikenShootSFX = (AudioClip)Resources.Load("Audio/SFX/shuriken_shoot");
		AudioManager.shurikenHitSFX = (AudioClip)Resources.Load("Audio/SFX/shuriken_hit");
		AudioManager.shurikenPowHitSFX = (AudioClip)Resources.Load("Audio/SFX/shuriken_pow_hit");
		AudioManager.squash01SFX = (AudioClip)Resources.Load("Audio/SFX/squash01");
		AudioManager.squash02SFX = (AudioClip)Resources.Load("Audio/SFX/squash02");
		AudioManager.squash03SFX = (AudioClip)Resources.Load("Audio/SFX/squash03");
		AudioManager.bombExplodeSFX = (AudioClip)Resources.Load("Audio/SFX/bomb_explode");
		AudioManager.crashBamboo01SFX = (AudioClip)Resources.Load("Audio/SFX/crash_bamboo01");
		AudioManager.crashBamboo02SFX = (AudioClip)Resources.Load("Audio/SFX/crash_bamboo02");
		AudioManager.crashBamboo03SFX = (AudioClip)Resources.Load("Audio/SFX/crash_bamboo03");
		AudioManager.crashBamboo04SFX = (AudioClip)Resources.Load("Audio/SFX/crash_bamboo04");
		AudioManager.crashChestSFX = (AudioClip)Resources.Load("Audio/SFX/crash_chests");
		AudioManager.crashTreeSFX = (AudioClip)Resources.Load("Audio/SFX/crash_tree");
		AudioManager.crashHouseSFX = (AudioClip)Resources.Load("Audio/SFX/crash_house");
		AudioManager.crashStoneSFX = (AudioClip)Resources.Load("Audio/SFX/crash_stone");
		AudioManager.tigerRunSFX = (AudioClip)Resources.Load("Audio/SFX/tiger_run");
		AudioManager.tigerGrowlSFX = (AudioClip)Resources.Load("Audio/SFX/tiger_growl");
		AudioManager.powerUpSFX = (AudioClip)Resources.Load("Audio/SFX/power_up");
		AudioManager.playerHitSFX = (AudioClip)Resources.Load("Audio/SFX/player_hit");
		// Player death shares the hit clip, so both fields refer to the same clip.
		AudioManager.playerDeadSFX = AudioManager.playerHitSFX;
		AudioManager.bonusCatSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_cat");
		AudioManager.bonusCoinSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_coin");
		AudioManager.bonusLifeUpSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_life");
		AudioManager.bonusPovertyGodSFX = (AudioClip)Resources.Load("Audio/SFX/bonus_poverty_god");
	}

	/// <summary>
	/// Releases only the menu music and the clear-data clip; the button and sword clips stay loaded
	/// because PlaySoundFX also plays them in-game. Resetting the swosh timer means the next swosh
	/// plays at once.
	/// </summary>
	public static void UnloadMenuAssets()
	{
		AudioManager.menuMusicClip = null;
		AudioManager.uiClearDataSFX = null;
		AudioManager.swordSwoshTimer = -1f;
	}

	/// <summary>
	/// Drops every in-game clip reference and resets all three throttle timers, so the first effect
	/// after the next LoadInGameAssets is not blocked by a stale timer.
	/// </summary>
	public static void UnloadInGameAssets()
	{
		AudioManager.inGameMusicClip = null;
		AudioManager.jumpSFX = null;
		AudioManager.jumpPowSFX = null;
		AudioManager.swordPowSwoshSFX = null;
		AudioManager.shurikenShootSFX = null;
		AudioManager.shurikenHitSFX = null;
		AudioManager.shurikenPowHitSFX = null;
		AudioManager.squash01SFX = null;
		AudioManager.squash02SFX = null;
		AudioManager.squash03SFX = null;
		AudioManager.bombExplodeSFX = null;
		AudioManager.crashBamboo01SFX = null;
		AudioManager.crashBamboo02SFX = null;
		AudioManager.crashBamboo03SFX = null;
		AudioManager.crashBamboo04SFX = null;
		AudioManager.crashChestSFX = null;
		AudioManager.crashTreeSFX = null;
		AudioManager.crashHouseSFX = null;
		AudioManager.crashStoneSFX = null;
		AudioManager.tigerRunSFX = null;
		AudioManager.tigerGrowlSFX = null;
		AudioManager.powerUpSFX = null;
		AudioManager.playerHitSFX = null;
		AudioManager.playerDeadSFX = null;
		AudioManager.bonusCatSFX = null;
		AudioManager.bonusCoinSFX = null;
		AudioManager.bonusLifeUpSFX = null;
		AudioManager.bonusPovertyGodSFX = null;
		AudioManager.swordSwoshTimer = -1f;
		AudioManager.crashChestTimer = -1f;
		AudioManager.tigerRunTimer = -1f;
	}

	/// <summary>
	/// Runs the fade state machine and advances the throttle timers.
	/// </summary>
	public virtual void Update()
	{
		// While the game is paused, work continues only while a fade is running, so PauseMusic can
		// still fade out during a pause; the throttle timers stay frozen otherwise.
		if (LoopHandler.gameInPause && AudioManager.fadeState == AudioManager.NONE)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		// Caps a frame's step at 1/16 s, so a long frame cannot jump the volume. At the cap, a
		// fade at 2 per second moves 0.125 per frame.
		if (deltaTime >= 0.0625f)
		{
			deltaTime = 0.0625f;
		}
		// Fades out at 2 volume units per second, so from volume 1 this takes 0.5 s. At zero it
		// installs the pending clip, starts playback and switches to fade-in.
		if (AudioManager.fadeState == AudioManager.MUSIC_FADE_OUT_THEN_PLAY)
		{
			AudioManager.aSourceMusic.volume = AudioManager.aSourceMusic.volume - deltaTime * 2;
			if (AudioManager.aSourceMusic.volume <= 0)
			{
				AudioManager.aSourceMusic.volume = 0;
				AudioManager.fadeState = AudioManager.MUSIC_FADE_IN;
				// currentMusic is NONE when PlayMusic was asked for the clip already on the
				// source, so the clip is kept and only the fade runs.
				if (AudioManager.currentMusic != AudioManager.NONE)
				{
					if (AudioManager.currentMusic == AudioManager.MENU_MUSIC)
					{
						AudioManager.aSourceMusic.clip = AudioManager.menuMusicClip;
					}
					else if (AudioManager.currentMusic == AudioManager.INGAME_MUSIC)
					{
						AudioManager.aSourceMusic.clip = AudioManager.inGameMusicClip;
					}
				}
				// Music is started only when enabled (enableMusic == 1). If it is disabled, the
				// fade-in still runs on a silent source.
				if (LoopHandler.enableMusic == 1 && !AudioManager.aSourceMusic.isPlaying)
				{
					AudioManager.aSourceMusic.Play();
				}
			}
		}
		else if (AudioManager.fadeState == AudioManager.MUSIC_FADE_OUT_THEN_PAUSE)
		{
			// Pause and stop fade at 6 units per second, three times faster than a change of
			// track: from volume 1 this takes about 0.17 s.
			AudioManager.aSourceMusic.volume = AudioManager.aSourceMusic.volume - deltaTime * 6;
			if (AudioManager.aSourceMusic.volume <= 0)
			{
				AudioManager.aSourceMusic.volume = 0;
				AudioManager.fadeState = AudioManager.NONE;
				if (AudioManager.currentMusic != AudioManager.NONE)
				{
					if (AudioManager.currentMusic == AudioManager.MENU_MUSIC)
					{
						AudioManager.aSourceMusic.clip = AudioManager.menuMusicClip;
					}
					else if (AudioManager.currentMusic == AudioManager.INGAME_MUSIC)
					{
						AudioManager.aSourceMusic.clip = AudioManager.inGameMusicClip;
					}
				}
				// Volume is left at zero after a pause, so resuming needs PlayMusic to run a
				// fade-in.
				if (AudioManager.aSourceMusic.isPlaying)
				{
					AudioManager.aSourceMusic.Pause();
				}
			}
		}
		else if (AudioManager.fadeState == AudioManager.MUSIC_FADE_OUT_THEN_STOP)
		{
			// Same ramp as pausing, but Stop rewinds the clip, so the next play starts from its
			// beginning.
			AudioManager.aSourceMusic.volume = AudioManager.aSourceMusic.volume - deltaTime * 6;
			if (AudioManager.aSourceMusic.volume <= 0)
			{
				AudioManager.aSourceMusic.volume = 0;
				AudioManager.fadeState = AudioManager.NONE;
				if (AudioManager.currentMusic != AudioManager.NONE)
				{
					if (AudioManager.currentMusic == AudioManager.MENU_MUSIC)
					{
						AudioManager.aSourceMusic.clip = AudioManager.menuMusicClip;
					}
					else if (AudioManager.currentMusic == AudioManager.INGAME_MUSIC)
					{
						AudioManager.aSourceMusic.clip = AudioManager.inGameMusicClip;
					}
				}
				if (AudioManager.aSourceMusic.isPlaying)
				{
					AudioManager.aSourceMusic.Stop();
				}
			}
		}
		else if (AudioManager.fadeState == AudioManager.MUSIC_FADE_IN)
		{
			// Rises at 2 units per second and clamps at defaultMusicVolume: from 0 to 1 takes 0.5
			// s.
			AudioManager.aSourceMusic.volume = AudioManager.aSourceMusic.volume + deltaTime * 2;
			if (AudioManager.aSourceMusic.volume >= AudioManager.defaultMusicVolume)
			{
				AudioManager.aSourceMusic.volume = AudioManager.defaultMusicVolume;
				AudioManager.fadeState = AudioManager.NONE;
			}
		}
		// The swosh timer advances only up to the TTL that matches the current sword damage. If
		// the damage value changes between plays, the timer advances under the other TTL's limit.
		if (AudioManager.swordSwoshTimer != -1f && AudioManager.swordSwoshTimer < AudioManager.SWORD_SWOSH_SFX_TTL && PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
		{
			AudioManager.swordSwoshTimer = AudioManager.swordSwoshTimer + deltaTime;
		}
		else if (AudioManager.swordSwoshTimer != -1f && AudioManager.swordSwoshTimer < AudioManager.SWORD_POW_SWOSH_SFX_TTL && PlayerHandler.swordDamage == PlayerHandler.SUPER_SWORD_DMG)
		{
			AudioManager.swordSwoshTimer = AudioManager.swordSwoshTimer + deltaTime;
		}
		if (AudioManager.crashChestTimer != -1f && AudioManager.crashChestTimer < AudioManager.CRASH_CHEST_SFX_TTL)
		{
			AudioManager.crashChestTimer = AudioManager.crashChestTimer + deltaTime;
		}
		if (AudioManager.tigerRunTimer != -1f && AudioManager.tigerRunTimer < AudioManager.TIGER_RUN_SFX_TTL)
		{
			AudioManager.tigerRunTimer = AudioManager.tigerRunTimer + deltaTime;
		}
	}

	/// <summary>
	/// Only requests the change. If the wanted clip is not on the source, it is recorded in
	/// currentMusic; otherwise currentMusic is NONE and the same clip fades out and back in. IDs
	/// other than the two music IDs are ignored.
	/// </summary>
	public static void PlayMusic(int music)
	{
		if (music == AudioManager.MENU_MUSIC)
		{
			if (AudioManager.aSourceMusic.clip != AudioManager.menuMusicClip)
			{
				AudioManager.fadeState = AudioManager.MUSIC_FADE_OUT_THEN_PLAY;
				AudioManager.currentMusic = music;
			}
			else
			{
				// The menu clip is already loaded on the source, so it dips and returns without a
				// clip swap.
				AudioManager.fadeState = AudioManager.MUSIC_FADE_OUT_THEN_PLAY;
				AudioManager.currentMusic = AudioManager.NONE;
			}
		}
		else if (music == AudioManager.INGAME_MUSIC)
		{
			if (AudioManager.aSourceMusic.clip != AudioManager.inGameMusicClip)
			{
				AudioManager.fadeState = AudioManager.MUSIC_FADE_OUT_THEN_PLAY;
				AudioManager.currentMusic = music;
			}
			else if (!LoopHandler.gameInPause)
			{
				// Restarts the fade only when not paused. If the in-game clip is already on the
				// source and the game is paused, this call changes nothing.
				AudioManager.fadeState = AudioManager.MUSIC_FADE_OUT_THEN_PLAY;
				AudioManager.currentMusic = AudioManager.NONE;
			}
		}
	}

	/// <summary>
	/// The fade runs in Update even while the game is paused; playback is paused when the volume
	/// reaches zero.
	/// </summary>
	public static void PauseMusic()
	{
		AudioManager.fadeState = AudioManager.MUSIC_FADE_OUT_THEN_PAUSE;
	}

	public static void StopMusic()
	{
		AudioManager.fadeState = AudioManager.MUSIC_FADE_OUT_THEN_STOP;
	}

	/// <summary>
	/// Plays the effect as a one-shot on the shared sound source, which lets effects overlap.
	/// Nothing plays when sounds are disabled (enableSound == 0) or the ID matches no branch.
	/// </summary>
	public static void PlaySoundFX(int fx)
	{
		if (LoopHandler.enableSound == 0)
		{
			return;
		}
		if (fx == AudioManager.UI_BUTTON_PRESSED)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.uiButtonPressedSFX);
		}
		else if (fx == AudioManager.UI_CLEAR_DATA)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.uiClearDataSFX);
		}
		else if (fx == AudioManager.JUMP)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.jumpSFX);
		}
		else if (fx == AudioManager.JUMP_POW)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.jumpPowSFX);
		}
		else if (fx == AudioManager.SWORD_SLICE)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordSliceSFX);
		}
		else if (fx == AudioManager.SWORD_SWOSH)
		{
			// Outside the in-game state, the normal swosh is always used, whatever the sword
			// damage.
			if (PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG || LoopHandler.loopMainState != LoopHandler.INGAME_STATE)
			{
				// Plays only if the timer is unset or at least 0.18 s old; earlier requests are
				// dropped.
				if (AudioManager.swordSwoshTimer == -1f || AudioManager.swordSwoshTimer >= AudioManager.SWORD_SWOSH_SFX_TTL)
				{
					if (AudioManager.swordSwoshTimer >= AudioManager.SWORD_SWOSH_SFX_TTL)
					{
						// Subtracting the TTL keeps the overshoot. For example, a timer at 0.2
						// becomes 0.02, so the next play needs another 0.16 s.
						AudioManager.swordSwoshTimer = AudioManager.swordSwoshTimer - AudioManager.SWORD_SWOSH_SFX_TTL;
					}
					else if (AudioManager.swordSwoshTimer == -1f)
					{
						AudioManager.swordSwoshTimer = 0;
					}
					// Random.Range with integer bounds excludes the upper bound, so this picks 0,
					// 1 or 2, one of the three clips.
					int clipIndex = Random.Range(0, 3);
					if (clipIndex == 0)
					{
						AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordSwosh01SFX);
					}
					else if (clipIndex == 1)
					{
						AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordSwosh02SFX);
					}
					else if (clipIndex == 2)
					{
						AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordSwosh03SFX);
					}
				}
			}
			else if (AudioManager.swordSwoshTimer == -1f || AudioManager.swordSwoshTimer >= AudioManager.SWORD_POW_SWOSH_SFX_TTL)
			{
				// Powered swings use the longer 0.45 s gap with the same timer field, so switching
				// damage mode carries the timer over.
				if (AudioManager.swordSwoshTimer >= AudioManager.SWORD_POW_SWOSH_SFX_TTL)
				{
					AudioManager.swordSwoshTimer = AudioManager.swordSwoshTimer - AudioManager.SWORD_POW_SWOSH_SFX_TTL;
				}
				else if (AudioManager.swordSwoshTimer == -1f)
				{
					AudioManager.swordSwoshTimer = 0;
				}
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordPowSwoshSFX);
			}
		}
		else if (fx == AudioManager.SWORD_HIT)
		{
			int clipIndex = Random.Range(0, 3);
			if (clipIndex == 0)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordHit01SFX);
			}
			else if (clipIndex == 1)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordHit02SFX);
			}
			else if (clipIndex == 2)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.swordHit03SFX);
			}
		}
		else if (fx == AudioManager.SHURIKEN_SHOOT)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.shurikenShootSFX);
		}
		else if (fx == AudioManager.SHURIKEN_HIT)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.shurikenHitSFX);
		}
		else if (fx == AudioManager.SHURIKEN_POW_HIT)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.shurikenPowHitSFX);
		}
		else if (fx == AudioManager.SQUASH)
		{
			int clipIndex = Random.Range(0, 3);
			if (clipIndex == 0)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.squash01SFX);
			}
			else if (clipIndex == 1)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.squash02SFX);
			}
			else if (clipIndex == 2)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.squash03SFX);
			}
		}
		else if (fx == AudioManager.BOMB_EXPLODE)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.bombExplodeSFX);
		}
		else if (fx == AudioManager.CRASH_BAMBOO)
		{
			// Upper bound 4 is exclusive, giving one of the four bamboo clips.
			int clipIndex = Random.Range(0, 4);
			if (clipIndex == 0)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashBamboo01SFX);
			}
			else if (clipIndex == 1)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashBamboo02SFX);
			}
			else if (clipIndex == 2)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashBamboo03SFX);
			}
			else if (clipIndex == 3)
			{
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashBamboo04SFX);
			}
		}
		else if (fx == AudioManager.CRASH_CHEST)
		{
			// Throttled like the swosh, with a 0.25 s gap, so many chests breaking at once produce
			// one sound per gap.
			if (AudioManager.crashChestTimer == -1f || AudioManager.crashChestTimer >= AudioManager.CRASH_CHEST_SFX_TTL)
			{
				if (AudioManager.crashChestTimer >= AudioManager.CRASH_CHEST_SFX_TTL)
				{
					AudioManager.crashChestTimer = AudioManager.crashChestTimer - AudioManager.CRASH_CHEST_SFX_TTL;
				}
				else if (AudioManager.crashChestTimer == -1f)
				{
					AudioManager.crashChestTimer = 0;
				}
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashChestSFX);
			}
		}
		else if (fx == AudioManager.CRASH_TREE)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashTreeSFX);
		}
		else if (fx == AudioManager.CRASH_HOUSE)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashHouseSFX);
		}
		else if (fx == AudioManager.CRASH_STONE)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.crashStoneSFX);
		}
		else if (fx == AudioManager.TIGER_RUN)
		{
			// Throttled to one run sound every 0.4 s, however often it is requested.
			if (AudioManager.tigerRunTimer == -1f || AudioManager.tigerRunTimer >= AudioManager.TIGER_RUN_SFX_TTL)
			{
				if (AudioManager.tigerRunTimer >= AudioManager.TIGER_RUN_SFX_TTL)
				{
					AudioManager.tigerRunTimer = AudioManager.tigerRunTimer - AudioManager.TIGER_RUN_SFX_TTL;
				}
				else if (AudioManager.tigerRunTimer == -1f)
				{
					AudioManager.tigerRunTimer = 0;
				}
				AudioManager.aSourceSounds.PlayOneShot(AudioManager.tigerRunSFX);
			}
		}
		else if (fx == AudioManager.TIGER_GROWL)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.tigerGrowlSFX);
		}
		else if (fx == AudioManager.POWER_UP)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.powerUpSFX);
		}
		else if (fx == AudioManager.PLAYER_HIT)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.playerHitSFX);
		}
		else if (fx == AudioManager.PLAYER_DEAD)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.playerDeadSFX);
		}
		else if (fx == AudioManager.BONUS_CAT)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.bonusCatSFX);
		}
		else if (fx == AudioManager.BONUS_COIN)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.bonusCoinSFX);
		}
		else if (fx == AudioManager.BONUS_LIFE)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.bonusLifeUpSFX);
		}
		else if (fx == AudioManager.BONUS_POVERTY_GOD)
		{
			AudioManager.aSourceSounds.PlayOneShot(AudioManager.bonusPovertyGodSFX);
		}
	}
}
