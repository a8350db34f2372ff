/*
 * Drives one pickup through a life cycle kept in bonusState: NONE until a camera first sees it,
 * then BORN, then LIVE, then DEAD while it fades out and destroys itself. Awake caches components
 * and sets up the sprite by bonusType, and Update animates according to the state. OnTriggerEnter
 * applies the pickup's effect to static PlayerHandler and ScoreHandler values and switches to
 * DEAD. Souls differ: they drift upward in BORN until the player's aura contact sets LIVE and
 * supplies the transform they then home in on. Some pickups also mark a how-to text as shown in
 * PlayerPrefs and request a pause.
 */
using UnityEngine;
using System.Collections;

public class BonusHandler : MonoBehaviour {
	/// <summary>
	/// Starts at NONE, so Update does nothing until OnBecameVisible sets BORN.
	/// </summary>
	private int bonusState;
    
    [System.NonSerialized]
    public static int NONE = -1;
    
    [System.NonSerialized]
    public static int BORN = 0;

    [System.NonSerialized]
    public static int LIVE = 1;

    [System.NonSerialized]
    public static int DEAD = 2;

    /// <summary>
    /// One of the BonusGeneratorHandler pickup codes. It is serialized, so it replaces the SOUL
    /// default set in the constructor.
    /// </summary>
    public int bonusType;

    /// <summary>
    /// Points passed to ScoreHandler.ComputeScore on pickup. Each power-up gives 1.
    /// </summary>
    [System.NonSerialized]
    public static int SOUL_SCORE = 1;

    [System.NonSerialized]
    public static int COIN_SCORE = 100;
	
    [System.NonSerialized]
    public static int LIFE_UP_SCORE = 5;
	
    [System.NonSerialized]
    public static int LUCKY_CAT_SCORE = 2000;
	
    [System.NonSerialized]
    public static int GOD_OF_POVERTY_SCORE = -2000;

    [System.NonSerialized]
    public static int POW_SWORD_SCORE = 1;
    
    [System.NonSerialized]
    public static int POW_SHURIKEN_SCORE = 1;
    
    [System.NonSerialized]
    public static int POW_SANDALS_SCORE = 1;
	
	
	
	/// <summary>
	/// Added to PlayerHandler.swordCharge per soul and clamped to 1, so about ten souls fill the
	/// charge from empty.
	/// </summary>
	[System.NonSerialized]
	public static float SOUL_RECHARGE = 0.1f;

    /// <summary>
    /// SCALE_UP or SCALE_DW for the pulsing life-up pickup, and NONE for the other types.
    /// </summary>
    private int animState;
        
	[System.NonSerialized]
    public static int SCALE_UP = 0;

    [System.NonSerialized]
    public static int SCALE_DW = 1;
    
	private float animateTimer;
	
	/// <summary>
	/// About 24 frames per second. With 8 coin frames, one loop lasts about a third of a second (8
	/// × 0.0416).
	/// </summary>
	[System.NonSerialized]
    public static float COIN_ANIM_SPEED = 0.0416f;
	
	[System.NonSerialized]
    public static int COIN_FRAMES_COUNT = 8;
	
	private float animSpeed;

	/// <summary>
	/// 1-based coin frame index, and NONE for the other types.
	/// </summary>
	private int currentFrame;
	
	/// <summary>
	/// Stays NONE except for coins, which turns off frame animation for every other type.
	/// </summary>
	private int framesCount;

	/// <summary>
	/// Lets only the first OnBecameVisible move the state out of NONE.
	/// </summary>
	private bool isVisible;
	
	private Vector3 dirVector;
	
	/// <summary>
	/// Soul homing factor. It starts at 15 in Awake and grows by 5.5 per second while homing,
	/// stopping once it reaches 55.
	/// </summary>
	private float acceleration;
	
	private float speed;
	
	public TextMesh textScore;

    public MeshFilter objectMeshFilter;

    /// <summary>
    /// The text components are cached only for coin and power-up types, the only types whose DEAD
    /// branch uses them.
    /// </summary>
    private Transform textScoreTransform;

    private Renderer textScoreRenderer;
    
    /// <summary>
    /// Set by the first aura contact. Only that contact sets LIVE for a soul, so the soul never
    /// homes without it.
    /// </summary>
    private Transform playerTransform;

    private Mesh objectMesh;

    private Transform objectTransform;

    private Renderer objectRenderer;
	
	
	
	/// <summary>
	/// Defaults before serialized values are applied. Each NONE here means the field is not in use.
	/// </summary>
	public BonusHandler()
	{
		bonusType = BonusGeneratorHandler.SOUL;
		bonusState = NONE;
		animState = NONE;
		currentFrame = NONE;
		framesCount = NONE;
		dirVector = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Reads bonusType, which relies on Unity having applied serialized values before Awake.
	/// </summary>
	public void Awake()
	{
        // TextMesh used for coin and power-up bonuses
		if (bonusType == BonusGeneratorHandler.COIN || bonusType == BonusGeneratorHandler.POW_SWORD
                || bonusType == BonusGeneratorHandler.POW_SHURIKEN || bonusType == BonusGeneratorHandler.POW_SANDALS)
		{
			textScoreTransform = textScore.transform;
			textScoreRenderer = textScore.renderer;
		}

		// MeshFilter.mesh gives this object its own mesh copy, so the UV changes below affect only
		// this pickup.
		objectMesh = objectMeshFilter.mesh;
		objectTransform = transform;
		objectRenderer = renderer;

		if(bonusType == BonusGeneratorHandler.SOUL) {
			acceleration = 15f;
			// Each soul drifts upward at its own rate of 0.02 to 0.1 units per second.
			speed = Random.Range(0.02f, 0.1f);
		}
		else if(bonusType == BonusGeneratorHandler.COIN) {
			textScore.gameObject.active = false;
			currentFrame = 1;
			animSpeed = COIN_ANIM_SPEED;
			framesCount = COIN_FRAMES_COUNT;
			// Shows frame 1 immediately, and Update advances from there.
			objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
		}
		else if(bonusType == BonusGeneratorHandler.LIFE_UP) {
			animState = SCALE_UP;
		}
		else if(bonusType == BonusGeneratorHandler.POW_SWORD || bonusType == BonusGeneratorHandler.POW_SHURIKEN || bonusType == BonusGeneratorHandler.POW_SANDALS) {
			textScore.gameObject.active = false;
			
			if(bonusType == BonusGeneratorHandler.POW_SWORD) {
				objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_03;
			}
			else if(bonusType == BonusGeneratorHandler.POW_SHURIKEN) {
				objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_02;
			}
			else if(bonusType == BonusGeneratorHandler.POW_SANDALS) {
				objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_01;
			}
		}
	}
	
	public void Update()
	{
		// While paused, nothing moves, animates or fades.
		if (LoopHandler.gameInPause) return;

		// Every motion and fade below scales with this step, and the clamp keeps a slow frame from
		// causing a jump. A 0.2 s frame counts as 0.0625 s.
		float step = Time.deltaTime;
		
		// Correct the SPIKES
		if(step >= 0.0625f) step = 0.0625f;
		
		if(bonusState == BORN) { // BORN
			
			if(bonusType == BonusGeneratorHandler.SOUL) {
				// A BORN soul rises and shrinks toward scale 3 at 1 unit per second, snapping to 3
				// if it goes under. It stays BORN until the aura trigger.
				objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + speed * step, objectTransform.position.z);
			
				if(objectTransform.localScale.x > 3.0f) {
					objectTransform.localScale -= new Vector3(step, step, step);
				}
				else if(objectTransform.localScale.x < 3.0f) {
					objectTransform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
				}
			}
			else {
				// Other pickup types have no birth phase and go LIVE on the next frame.
				bonusState = LIVE;
			}
		}
		else if(bonusState == LIVE) {// LIVE
			
			if(bonusType == BonusGeneratorHandler.SOUL) {
				// Homing is frozen in tiger mode, and the soul keeps its place and acceleration.
				if(!PlayerHandler.tigerModeOn) {
					dirVector = playerTransform.position - objectTransform.position;
					// Moves by the remaining offset to the player, scaled by camSpeed, step and
					// acceleration. The pull grows as acceleration rises.
					objectTransform.position = objectTransform.position + dirVector  * CameraHandler.camSpeed * step * acceleration;
					if( acceleration < 55.0f && !PlayerHandler.tigerModeOn) {
						acceleration += step*5.5f;
					}
				
					if(objectTransform.localScale.x > 3.0f) {
						objectTransform.localScale -= new Vector3(step * 3, step * 3, step * 3);
					}
					else if(objectTransform.localScale.x < 3.0f) {
						objectTransform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
					}
				
				}
			}
			else if(bonusType == BonusGeneratorHandler.LIFE_UP){
				// The life-up pulses between scales 2 and 4, growing at 6 per second (about 0.33
				// s) and shrinking at 3 per second (about 0.67 s), so one cycle takes about one
				// second.
				if(animState == SCALE_UP) {
					objectTransform.localScale += new Vector3(step * 6, step * 6, step * 6);
					
					if(objectTransform.localScale.x > 4.0f) {
						objectTransform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
						animState = SCALE_DW;
					}
				}
				else if (animState == SCALE_DW) {
					objectTransform.localScale -= new Vector3(step * 3, step * 3, step * 3);
					
					if(objectTransform.localScale.x < 2.0f) {
						objectTransform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
						animState = SCALE_UP;
					}
				}
			}
			
			// Only coins set framesCount.
			if(framesCount != NONE) {
				animateTimer += step;
				// Animation only for Coins
				if(animateTimer >= animSpeed) {
					// Subtracting keeps the leftover time. At most one frame advances per Update.
					animateTimer -= animSpeed;
					
					currentFrame++;
					// Wraps from frame 8 back to frame 1.
					if(currentFrame > framesCount) {
						currentFrame = 1;
					}
					
					switch(currentFrame) {
						case (1):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
							break;
							
						case (2):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_02;
							break;
							
						case (3):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_03;
							break;
							
						case (4):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_04;
							break;
							
						case (5):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_05;
							break;
							
						case (6):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_06;
							break;
							
						case (7):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_07;
							break;
							
						case (8):
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_08;
							break;
					}
				
				}
			}
		}
		else if(bonusState == DEAD){ // DEAD
			// Coins and power-ups show their score text as they die. The text rises 0.15 units per
			// second and loses 1 alpha per second, while the sprite fades three times as fast. The
			// object stays until the text alpha reaches 0, about one second from full alpha.
			// Renderer.material returns a per-object copy, so the fade does not touch other
			// pickups.
			if (bonusType == BonusGeneratorHandler.COIN || bonusType == BonusGeneratorHandler.POW_SWORD
                || bonusType == BonusGeneratorHandler.POW_SHURIKEN || bonusType == BonusGeneratorHandler.POW_SANDALS)
            {
				// go UP
				textScoreTransform.position = new Vector3(textScoreTransform.position.x, textScoreTransform.position.y + step * 0.15f, textScoreTransform.position.z);
				
				// fade out
				textScoreRenderer.material.color = new Color(textScoreRenderer.material.color.r, textScoreRenderer.material.color.g, textScoreRenderer.material.color.b, textScoreRenderer.material.color.a - step);
				
				// fade out
				objectRenderer.material.color =  new Color(objectRenderer.material.color.r, objectRenderer.material.color.g, objectRenderer.material.color.b, objectRenderer.material.color.a - step * 3);
				
				if(textScoreRenderer.material.color.a <= 0) {
					Destroy(gameObject);
				}
				
			}
			else {
				// fade out
				objectRenderer.material.color =  new Color(objectRenderer.material.color.r, objectRenderer.material.color.g, objectRenderer.material.color.b, objectRenderer.material.color.a - step * 4);
				
				// Other types fade at 4 alpha per second and are gone about a quarter second after
				// full alpha.
				if(objectRenderer.material.color.a <= 0) {
					Destroy(gameObject);
				}
			}
		}
	}
	
	// MonoBehaviour Methods
	public void OnBecameVisible()
	{
		// Unity sends this each time a camera starts seeing the renderer, and the flag makes only
		// the first call count.
		if(!isVisible) {
			isVisible = true;
			if(bonusState == NONE) {
				bonusState = BORN;
			}
		}
	}

	/// <summary>
	/// Unity runs this message as a coroutine. After CAM_DEALLOC_TTL seconds the pickup is
	/// destroyed unless a camera sees it again.
	/// </summary>
	public IEnumerator OnBecameInvisible()
	{
		yield return new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL);
		
		// If the pickup became visible again during the wait, it is kept.
		if (objectRenderer.isVisible) {
            yield break;
        }
		
		Destroy (gameObject);
	}

	public IEnumerator OnTriggerEnter(Collider other)
	{
		// Index into LoopHandler.howToTextsNeededList, and -1 until a branch chooses one.
		int howTo_ID = -1;
		
		// Contacts are ignored after collection, while the player is not LIVE, or in tiger mode,
		// so a pickup touched then stays in place.
		if(bonusState != DEAD && PlayerHandler.playerState == PlayerHandler.LIVE && !PlayerHandler.tigerModeOn)
		{

			// Contacts are told apart by layer: PLAYER collects a pickup, while PLAYER_AURA only
			// wakes souls.
			int otherLayer = other.gameObject.layer;

			// The HUGGER COLLIDER
			if (bonusType == BonusGeneratorHandler.SOUL && otherLayer == StageHandler.PLAYER)
            {
				// This branch does not require LIVE, so a soul can be collected while still BORN.
				PlayerHandler.swordCharge += SOUL_RECHARGE;
                if (PlayerHandler.swordCharge > 1.0f)
                {
					PlayerHandler.swordCharge = 1.0f;
				}

				ScoreHandler.ComputeScore(SOUL_SCORE, false);

                // DEAD
                bonusState = DEAD;
            }
		
			// The DISPEL COLLIDER
			else if (bonusType == BonusGeneratorHandler.SOUL && otherLayer == StageHandler.PLAYER_AURA)
            {
                // The aura only starts homing. The first contact stores the player's transform for
                // Update.
                bonusState = LIVE;

                if (playerTransform == null)
                    playerTransform = other.transform;
				
				// Help text 13 is shown only when help is enabled and the text is still unmarked.
				// It is then marked in memory and saved under the key "howTo13-show", so the text
				// is not requested again.
				howTo_ID = 13;	
				if(LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howTo_ID] == 0) {
					
					LoopHandler.needHowToPlayPause = true;
					LoopHandler.howToTextsNeededList[howTo_ID] = 1;
					
					PlayerPrefs.SetInt("howTo" + howTo_ID + "-show", LoopHandler.howToTextsNeededList[howTo_ID]);
				}
			}
		
		
		
			else if (bonusType == BonusGeneratorHandler.COIN && otherLayer == StageHandler.PLAYER)
            {
				
				// Coins raise both the score and the coin count, and they reveal their score text
				// for the DEAD fade.
				ScoreHandler.ComputeScore(COIN_SCORE, false);
				ScoreHandler.coinsCount++;
				
                textScore.gameObject.active = true;

                // DEAD
                bonusState = DEAD;
				
				AudioManager.PlaySoundFX(AudioManager.BONUS_COIN);
            }
		
			else if (bonusType == BonusGeneratorHandler.LIFE_UP && otherLayer == StageHandler.PLAYER)
            {
				// Capped at MAX_LIFE_POINTS, so a life pickup taken at full life still scores and
				// disappears.
				PlayerHandler.lifePoints++;
                if (PlayerHandler.lifePoints > PlayerHandler.MAX_LIFE_POINTS)
                {
					PlayerHandler.lifePoints = PlayerHandler.MAX_LIFE_POINTS;
				}
				ScoreHandler.ComputeScore(LIFE_UP_SCORE, false);
				
                // DEAD
                bonusState = DEAD;
				AudioManager.PlaySoundFX(AudioManager.BONUS_LIFE);
            }

			else if (bonusType == BonusGeneratorHandler.POW_SWORD && otherLayer == StageHandler.PLAYER)
            {
				// Power-ups set a PlayerHandler value instead of adding to it, so a second pickup
				// of the same kind changes nothing beyond scoring.
				PlayerHandler.swordDamage = PlayerHandler.SUPER_SWORD_DMG;
				
				ScoreHandler.ComputeScore(POW_SWORD_SCORE, false);
				
                textScore.gameObject.active = true;
				
                // DEAD
                bonusState = DEAD;
				AudioManager.PlaySoundFX(AudioManager.POWER_UP);
				
				// HowTo Text
				yield return null;
				// yield return null resumes on the next frame, so this runs one frame after
				// collection with the state already DEAD. Text 9 is requested and saved once, in
				// the same way as for the aura.
				howTo_ID = 9;
				if(LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howTo_ID] == 0) {
					
					LoopHandler.needHowToPlayPause = true;
					LoopHandler.howToTextsNeededList[howTo_ID] = 1;
					
					PlayerPrefs.SetInt("howTo" + howTo_ID + "-show", LoopHandler.howToTextsNeededList[howTo_ID]);
				}
			}
			
			else if (bonusType == BonusGeneratorHandler.POW_SHURIKEN && otherLayer == StageHandler.PLAYER)
            {
				PlayerHandler.shurikenDamage = PlayerHandler.SUPER_SHURIKEN_DMG;
				
				ScoreHandler.ComputeScore(POW_SHURIKEN_SCORE, false);
				
                textScore.gameObject.active = true;
				
                // DEAD
                bonusState = DEAD;
				AudioManager.PlaySoundFX(AudioManager.POWER_UP);
				
				// HowTo Text
				yield return null;
				// Same one-frame-delayed, one-time request as for the sword, for text 8.
				howTo_ID = 8;
				if(LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howTo_ID] == 0) {
					
					LoopHandler.needHowToPlayPause = true;
					LoopHandler.howToTextsNeededList[howTo_ID] = 1;
					
					PlayerPrefs.SetInt("howTo" + howTo_ID + "-show", LoopHandler.howToTextsNeededList[howTo_ID]);
				}
			}
			
			else if (bonusType == BonusGeneratorHandler.POW_SANDALS && otherLayer == StageHandler.PLAYER)
            {
				// Sets both the jump limit and the current extra jumps to the sandals value.
				PlayerHandler.MAX_JUMPS_COUNT = PlayerHandler.extraJumpCount = PlayerHandler.SANDALS_JUMP_COUNT;
				
				ScoreHandler.ComputeScore(POW_SANDALS_SCORE, false);
				
                textScore.gameObject.active = true;
				
                // DEAD
                bonusState = DEAD;
				AudioManager.PlaySoundFX(AudioManager.POWER_UP);
				
				// HowTo Text
				yield return null;
				// Same one-frame-delayed, one-time request, for text 7.
				howTo_ID = 7;
				if(LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howTo_ID] == 0) {
					
					LoopHandler.needHowToPlayPause = true;
					LoopHandler.howToTextsNeededList[howTo_ID] = 1;
					
					PlayerPrefs.SetInt("howTo" + howTo_ID + "-show", LoopHandler.howToTextsNeededList[howTo_ID]);
				}
			}
			
		}
	}
}
