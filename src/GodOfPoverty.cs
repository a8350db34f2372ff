/*
 * Runs the bonus that moves in place once it has been seen: a vertical bob, a single sweep right
 * then left, and a scale that pulses between 6 and 7. OnBecameVisible moves bonusState from NONE
 * to BORN; the next Update records the base height, may request a how-to pause and sets LIVE.
 * Touching the player, outside the rightward phase, outside tiger mode and while the player is
 * live, reports GOD_OF_POVERTY_SCORE and takes up to 10 coins, while touching the slice finger
 * resets the sword charge. Both set DEAD, after which the message sinks, the bonus rises, and both
 * fade until the bonus is destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GodOfPoverty : MonoBehaviour {

    /// <summary>
    /// SWING_UP and SWING_DW drive the bob in animState, SWING_LX and SWING_RX the sweep in
    /// animState2, and the SCALE values drive animState3; the sets share numbers, so each is
    /// compared only with its own field.
    /// </summary>
    [System.NonSerialized]
    public static int SWING_UP = 0;

    [System.NonSerialized]
    public static int SWING_DW = 1;

    [System.NonSerialized]
    public static int SWING_LX = 2;
    
	[System.NonSerialized]
    public static int SWING_RX = 3;

    [System.NonSerialized]
    public static int SCALE_UP = 0;
    
	[System.NonSerialized]
    public static int SCALE_DW = 1;
    
	/// <summary>
	/// Set only in the constructor, so the bonus-type tests in OnTriggerEnter always match.
	/// </summary>
	private int bonusType;
    /// <summary>
    /// Lifecycle: NONE until first visible, BORN for one frame, then LIVE until a trigger sets
    /// DEAD.
    /// </summary>
    private int bonusState;
    private int animState;
    private int animState2;
	private int animState3;
    private bool isVisible;
    private float acceleration;
    private float acceleration2;
    /// <summary>
    /// Base height of the bob, captured on the BORN frame and restored at the end of each cycle.
    /// </summary>
    private float initialYPos;

    public TextMesh textMsg;

    //cache for performance
    private Transform textMsgTransform;
    private Renderer textMsgRenderer;
    private Transform objectTransform;
    private Renderer objectRenderer;

    public GodOfPoverty() 
    {
        bonusType = BonusGeneratorHandler.GOD_OF_POVERTY;
        bonusState = BonusHandler.NONE;
        animState = SWING_UP;
        animState2 = SWING_RX;
		animState3 = SCALE_UP;
        acceleration = 1; acceleration2 = 1;
    }

    public virtual void Awake () 
    {
        //cache for performance
        textMsgTransform = textMsg.transform;
        textMsgRenderer = textMsg.renderer;
        objectTransform = transform;
        objectRenderer = renderer;

        textMsg.gameObject.active = false;
    }

    public virtual void Update()
    {
        if (LoopHandler.gameInPause) return;

        //Avoid pause effects
        float deltaTime = Time.deltaTime;
        if (deltaTime >= 0.0625f) deltaTime = 0.0625f; //assume 16 fps as minimun fps

        if (bonusState == BonusHandler.BORN)
        {
            initialYPos = objectTransform.position.y;

            int howToIndex = 12;
            // The how-to entry is requested only while that help is enabled and its flag is still
            // 0; setting the flag to 1 and saving it to PlayerPrefs keeps it from being shown
            // again, even in later sessions.
            if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
            {
                LoopHandler.needHowToPlayPause = true;
                LoopHandler.howToTextsNeededList[howToIndex] = 1;
                PlayerPrefs.SetInt("howTo"+howToIndex+"-show",LoopHandler.howToTextsNeededList[howToIndex]); //save flag
            }

            bonusState = BonusHandler.LIVE;
        }
        else if (bonusState == BonusHandler.LIVE)
        {
            if (animState == SWING_UP)
            {
                // From 1 to 0 at 2*(dt*dt + dt) per frame: at 60 fps that is about 0.034 per
                // frame, so the rise takes about 30 frames.
                acceleration -= 2*(deltaTime*deltaTime+deltaTime);

                Vector3 newPos = objectTransform.position;
                newPos.y = objectTransform.position.y+deltaTime*PlayerHandler.FALL_FACTOR*acceleration;
                objectTransform.position = newPos;
                
                if (acceleration <= 0) { animState = SWING_DW; acceleration = 0; }
            }
            else if (animState == SWING_DW)
            {
                if (animState2 != SWING_LX) acceleration += 2*(deltaTime*deltaTime+deltaTime); //make a bit longer during the way left to make a back means there is a little space for fast action.
                else acceleration += (deltaTime*deltaTime+1.5f*deltaTime);

                Vector3 newPos = objectTransform.position;
                newPos.y = objectTransform.position.y-deltaTime*PlayerHandler.FALL_FACTOR*acceleration;
                objectTransform.position = newPos;
                
                if (acceleration >= 1.0f) 
                { 
					animState = SWING_UP; acceleration = 1.0f;  

					//force back to initial pos to avoid accumulation of prorating errors
					Vector3 newPos2 = objectTransform.position;
                	newPos2.y = initialYPos;
                	objectTransform.position = newPos2;
				}
            }
            
            if (animState2 == SWING_LX)
            {
                // Leftward phase: acceleration2 climbs from 0 to 1, so the bonus speeds up while
                // moving left.
                acceleration2 += (deltaTime*deltaTime+1.5f*deltaTime);
                
                Vector3 newPos = objectTransform.position;
                newPos.x = objectTransform.position.x-deltaTime*PlayerHandler.FALL_FACTOR*acceleration2;
                objectTransform.position = newPos;
                
                // When the sweep ends animState2 holds BonusHandler.NONE, which neither branch
                // handles, so horizontal movement stops for good and the bob falls back to its
                // faster descent rate.
                if (acceleration2 >= 1.0f) { animState2 = BonusHandler.NONE; acceleration2 = 1.0f; }
            }
            else if (animState2 == SWING_RX)
            {
                // Rightward phase, the starting one: acceleration2 drops from 1 to 0, so the bonus
                // slows to a stop before turning left; OnTriggerEnter ignores contacts during this
                // phase.
                acceleration2 -= (deltaTime*deltaTime+deltaTime);

                Vector3 newPos = objectTransform.position;
                newPos.x = objectTransform.position.x+deltaTime*PlayerHandler.FALL_FACTOR*acceleration2;
                objectTransform.position = newPos;
                
                if (acceleration2 <= 0) { animState2 = SWING_LX; acceleration2 = 0; }
            }

            if (animState3 == SCALE_UP)
            {
                // Scale changes by 6 units per second, so going between 6 and 7 takes about 1/6 s
                // each way; overshooting either bound is clamped before the direction flips.
                objectTransform.localScale = objectTransform.localScale+new Vector3(deltaTime*6,deltaTime*6,deltaTime*6);
                
                if (objectTransform.localScale.x > 7.0f) 
                {
                    objectTransform.localScale = new Vector3(7.0f,7.0f,7.0f);
                    animState3 = SCALE_DW;
                }
            }
            else if (animState3 == SCALE_DW)
            {
                objectTransform.localScale = objectTransform.localScale-new Vector3(deltaTime*6,deltaTime*6,deltaTime*6);
                
                if (objectTransform.localScale.x < 6.0f)
                {
                    objectTransform.localScale = new Vector3(6.0f,6.0f,6.0f);
                    animState3 = SCALE_UP;
                }
            }
        }
        else if (bonusState == BonusHandler.DEAD)
        {
            //Move score
            Vector3 newPos2 = textMsgTransform.position;
            // Message and bonus move in opposite directions and both lose 1 alpha per second;
            // destruction waits for the bonus's alpha to reach 0.
            newPos2.y = textMsgTransform.position.y-deltaTime*0.15f;
            textMsgTransform.position = newPos2;
            
            //Score fade out
            Color newCol = textMsgRenderer.material.color;
            newCol.a = textMsgRenderer.material.color.a-deltaTime;
            textMsgRenderer.material.color = newCol;

            //Move bonus
            Vector3 newPos3 = objectTransform.position;
            newPos3.y = objectTransform.position.y+deltaTime*0.15f;
            objectTransform.position = newPos3;

            //Bonus fade out
            Color newCol2 = objectRenderer.material.color;
            newCol2.a = objectRenderer.material.color.a-deltaTime;
            objectRenderer.material.color = newCol2;

            //Destroy bonus when is 100% transparent
            if (objectRenderer.material.color.a <= 0) Destroy(gameObject);
        }
     }

    public virtual void OnBecameVisible()
    {
        if (isVisible == false)
        { 
            isVisible = true;
            // Only the first visibility starts the lifecycle; coming back into view later changes
            // nothing.
            if (bonusState == BonusHandler.NONE) bonusState = BonusHandler.BORN;
        }
    }

    /// <summary>
    /// Waits CAM_DEALLOC_TTL seconds and destroys the bonus only if its renderer is still not
    /// visible.
    /// </summary>
    public virtual IEnumerator OnBecameInvisible()
    {
        yield return new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL);
        if (objectRenderer.isVisible == true) yield break;
        Destroy(gameObject);
    }

    public virtual void OnTriggerEnter ( Collider other  ) 
    {
        if (bonusState != BonusHandler.DEAD && PlayerHandler.playerState == PlayerHandler.LIVE && PlayerHandler.tigerModeOn == false)
        {
            int otherLayer = other.gameObject.layer;
            if (bonusType == BonusGeneratorHandler.GOD_OF_POVERTY && otherLayer == StageHandler.PLAYER) 
            {
                if (animState2 != SWING_RX) //only if the wand is not totally left, where is safe
                {
                    textMsg.gameObject.active = true;
                    ScoreHandler.ComputeScore(BonusHandler.GOD_OF_POVERTY_SCORE,false);
                    // Coins never go below 0: with 7 coins the total becomes 0, not -3.
                    ScoreHandler.coinsCount -= 10;
                    if (ScoreHandler.coinsCount < 0) ScoreHandler.coinsCount = 0;
                    bonusState = BonusHandler.DEAD;
                    
                    AudioManager.PlaySoundFX(AudioManager.BONUS_POVERTY_GOD);
                }
            }
            else if (bonusType == BonusGeneratorHandler.GOD_OF_POVERTY && otherLayer == StageHandler.SLICE_FINGER)
            {
                if (animState2 != SWING_RX) //only if the wand is not totally left, where is safe
                {
                    textMsg.gameObject.active = true;
                    // Only the finger branch replaces the message text; the player branch shows
                    // the text set on the prefab.
                    textMsg.text = "Ah Ah Ah !!";
                    PlayerHandler.swordCharge = PlayerHandler.MIN_SWORD_CHARGE; //reset sword charge
                    bonusState = BonusHandler.DEAD;

                    AudioManager.PlaySoundFX(AudioManager.BONUS_POVERTY_GOD);
                }
            }
        }
    }
}
