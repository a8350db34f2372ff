/*
 * Moves the lucky-cat bonus: it falls until it enters a platform trigger, then hops over and over
 * while moving right at a slow fixed speed, and drops again when it rests outside the platform's
 * horizontal span. OnTriggerEnter records the platform's x limits and the height at which the cat
 * rests on it; a landing snaps the cat to that height and leaves a jump request that Update acts
 * on once LIVE. Visibility moves bonusState from NONE to BORN, and the next Update may request a
 * how-to pause and sets LIVE. Touching the player outside tiger mode reports a score and adds a
 * cat point, which may turn tiger mode on; the cat then fades out and is destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LuckyCat : MonoBehaviour {

    /// <summary>
    /// Vertical states held in jumpState; it also takes BonusHandler.NONE while the cat rests on a
    /// platform.
    /// </summary>
    [System.NonSerialized]
    public static int JUMP_UP = 0;
    
	[System.NonSerialized]
    public static int JUMP_DW = 1;
    
	[System.NonSerialized]
    public static int FALLING = 2;

    [System.NonSerialized]
    public static float FALL_FACTOR = 0.85f;

    /// <summary>
    /// Set only in the constructor, so the LUCKY_CAT test in OnTriggerEnter always holds.
    /// </summary>
    private int bonusType;
    private int bonusState;
    private int jumpState;
    private bool jumpRequest;
    /// <summary>
    /// Resting height on the current platform, worked out in OnTriggerEnter.
    /// </summary>
    private float bonusYPosOnPlatform;
    private bool isBonusOnPlatform;
    /// <summary>
    /// World x span of the current platform: its centre minus and plus the collider's x extent.
    /// </summary>
    private float currentPlatformXLimitA;
	private float currentPlatformXLimitB;
    private float acceleration;
    private float speed;
    private bool isVisible;
    
    public TextMesh textScore;
    
    //cache for performance
    private Transform textScoreTransform;
    private Renderer textScoreRenderer;
    private Transform objectTransform;
    private Renderer objectRenderer;
    private Rigidbody objectRigidbody;
    private BoxCollider objectCollider;
    private Transform currentPlatformTransform;
    private BoxCollider currentPlatformCollider;

    /// <summary>
    /// The cat starts in FALLING with acceleration 0.5, so it is already moving down on its first
    /// frame; speed is in units per second.
    /// </summary>
    public LuckyCat() 
    { 
        bonusType = BonusGeneratorHandler.LUCKY_CAT; 
        bonusState = BonusHandler.NONE;
        jumpState = FALLING;
        acceleration = 0.5f;
        speed = 0.1f;
    }

    public virtual void Awake () 
    {
        //cache for performance
        textScoreTransform = textScore.transform;
        textScoreRenderer = textScore.renderer;
        objectTransform = transform;
        objectRenderer = renderer;
        objectRigidbody = rigidbody;
        objectCollider = (BoxCollider) collider;

        textScore.gameObject.active = false;
    }

    public virtual void Update()
    {
        if (LoopHandler.gameInPause) return;

        //Avoid pause effects
        float deltaTime = Time.deltaTime;
        if (deltaTime >= 0.0625f) deltaTime = 0.0625f; //assume 16fps as minimun fps

        if (bonusState != BonusHandler.DEAD)
        {
            // A resting cat outside the stored span starts falling from rest.
            if (jumpState == BonusHandler.NONE && isBonusOnPlatform == false)
            { 
                jumpState = FALLING; //if falls out of platforms start falling
                acceleration = 0;
            }
             
            if (jumpState == JUMP_DW)
            {
                // At 60 fps each frame adds about 0.034, and the rise from 0.5 loses the same
                // amount, so the apex comes after about 15 frames.
                acceleration += 2*deltaTime*deltaTime+2*deltaTime;
                
                Vector3 newPos = objectTransform.position;
                newPos.y = objectTransform.position.y-deltaTime*FALL_FACTOR*acceleration;
                objectTransform.position = newPos;
            }
            else if (jumpState == JUMP_UP)
            {
                acceleration -= 2*deltaTime*deltaTime+2*deltaTime;
                
                Vector3 newPos = objectTransform.position;
                newPos.y = objectTransform.position.y+deltaTime*FALL_FACTOR*acceleration;
                objectTransform.position = newPos;
                
				if (acceleration <= 0) { jumpState = JUMP_DW; acceleration = 0; }
            }
            else if (jumpState == FALLING)
            {
                // Falls the same way as JUMP_DW, with no upper limit on speed.
                acceleration += 2*deltaTime*deltaTime+2*deltaTime;
                
                Vector3 newPos = objectTransform.position;
                newPos.y = objectTransform.position.y-deltaTime*FALL_FACTOR*acceleration;
                objectTransform.position = newPos;
            }
        }

        if (bonusState == BonusHandler.BORN)
        {
            // The how-to entry is requested only once, while that help is enabled and its flag is
            // 0; the flag is saved so it stays set in later sessions.
            int howToIndex = 11;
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
            if (jumpState == BonusHandler.NONE && jumpRequest == true) //jump request was done on the plaftorm, then when the cat start his way up the request is read one time
            {
                jumpState = JUMP_UP;
                acceleration = 0.5f;
            }

            //Activate jump request if is onto or not
            if (objectTransform.position.x >= currentPlatformXLimitA && objectTransform.position.x <= currentPlatformXLimitB) isBonusOnPlatform = true;
            else isBonusOnPlatform = false;
            
            //Move untill the corresponding border of the platform
            if (jumpState != BonusHandler.NONE)
            {
                // At speed 0.1 the cat moves 0.1 units per second to the right, and only while in
                // the air.
                Vector3 newPos = objectTransform.position;
                newPos.x = objectTransform.position.x+speed*deltaTime;
                objectTransform.position = newPos;
            }
        }
        else if (bonusState == BonusHandler.DEAD)
        {
            //Move score
            if (textScore.gameObject.active == true)
            {
                Vector3 newPos2 = textScoreTransform.position;
                newPos2.y = textScoreTransform.position.y+deltaTime*0.15f;
                textScoreTransform.position = newPos2;
                
                //Score fade out
                Color newCol = textScoreRenderer.material.color;
                newCol.a = textScoreRenderer.material.color.a-deltaTime;
                textScoreRenderer.material.color = newCol;
            }

            //Bonus fade out but a bit faster
            Color newCol2 = objectRenderer.material.color;
            // The cat loses 3 alpha per second and is invisible after about 0.33 s, while
            // destruction waits about 1 s for the score text; vertical motion stops because DEAD
            // skips it.
            newCol2.a = objectRenderer.material.color.a-deltaTime*3;
            objectRenderer.material.color = newCol2;

            //Destroy bonus when is 100% transparent
            if (textScoreRenderer.material.color.a <= 0) Destroy(gameObject);
        }
     }

    public virtual void OnBecameVisible()
    {
        if (isVisible == false)
        { 
            isVisible = true;
            // Only the first visibility starts the lifecycle; before that the cat can still fall
            // and land, but does not jump.
            if (bonusState == BonusHandler.NONE) bonusState = BonusHandler.BORN;
        }
    }

    public virtual IEnumerator OnBecameInvisible()
    {
        yield return new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL);
        if (objectRenderer.isVisible == true) yield break;
        Destroy(gameObject);
    }

    public virtual void OnTriggerEnter ( Collider other  ) 
    {
        if (bonusState != BonusHandler.DEAD)
        {
            int otherLayer = other.gameObject.layer;
            if (otherLayer == StageHandler.PLATFORMS)
            {
                // Entering the same platform again skips the recalculation. Colliders on the
                // platform layer must be BoxColliders, since the explicit cast throws otherwise.
                if (currentPlatformCollider == null || other != currentPlatformCollider)
                {
                    currentPlatformTransform = other.transform;
                    currentPlatformCollider = (BoxCollider) other;
                    currentPlatformXLimitA = currentPlatformTransform.position.x-currentPlatformCollider.extents.x;
                    currentPlatformXLimitB = currentPlatformTransform.position.x+currentPlatformCollider.extents.x;

                    //Compute y position
                    bonusYPosOnPlatform = (-objectCollider.center.y+objectCollider.extents.y)*objectTransform.localScale.y+
                        currentPlatformTransform.position.y+(currentPlatformCollider.center.y+currentPlatformCollider.extents.y); 

                    //Activate jump request if is onto or not
                    if (objectTransform.position.x >= currentPlatformXLimitA && objectTransform.position.x <= currentPlatformXLimitB) isBonusOnPlatform = true;
                    else isBonusOnPlatform = false;
                }
                    
                if (isBonusOnPlatform == true)
                {
                    // Only a descending cat lands; one rising through the platform is left alone.
                    if (jumpState == JUMP_DW || jumpState == FALLING)
                    {
                        //Set on down pos and prepare a jump request
                        jumpState = BonusHandler.NONE; jumpRequest = true;
                        acceleration = 0;
                        Vector3 newPos = objectTransform.position; 
                        newPos.y = bonusYPosOnPlatform;
                        objectTransform.position = newPos;
                    }
                    else return; //On going up leave
                }
            }
            else if (bonusType == BonusGeneratorHandler.LUCKY_CAT && otherLayer == StageHandler.PLAYER && PlayerHandler.tigerModeOn == false) 
            {
                textScore.gameObject.active = true;
                ScoreHandler.ComputeScore(BonusHandler.LUCKY_CAT_SCORE,false);
                PlayerHandler.catPoints++;
                // Reaching MAX_CAT_POINTS resets the count to 0 and turns tiger mode on, which
                // then blocks this branch and the GodOfPoverty trigger.
                if (PlayerHandler.catPoints >= PlayerHandler.MAX_CAT_POINTS) { PlayerHandler.catPoints = 0; PlayerHandler.tigerModeOn = true; }
                bonusState = BonusHandler.DEAD;
                
                AudioManager.PlaySoundFX(AudioManager.BONUS_CAT);
            }
        }
    }
}
