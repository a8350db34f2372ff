/*
 * Drives one thrown element, a fruit or a bomb: it rises from where it spawns, arcs down while
 * spinning and drifting with the camera, and reacts once its SliceHandler reports it sliced. Awake
 * either strips this component from a non-integral piece that has not been sliced, or caches
 * components, picks a spin direction and a horizontal speed, and turns the collider off. Start
 * spawns the launch effect and sound. Update then runs every frame on a clamped deltaTime: sliced
 * non-bombs fade behind a rising score and are destroyed, sliced bombs spawn an explosion and
 * deactivate, and anything else keeps flying. Elements that leave the screen are destroyed after a
 * delay unless they are visible again by then.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EmittedElementHandler : MonoBehaviour
{
    /// <summary>
    /// Flight phases held in jumpState: every element starts in JUMP_UP from the constructor and
    /// switches once to JUMP_DW at the top of its arc.
    /// </summary>
    [System.NonSerialized]
    public static int JUMP_DW = 1;

    [System.NonSerialized]
    public static int JUMP_UP = 0;

    /// <summary>
    /// Scales the vertical step taken each frame in both flight phases.
    /// </summary>
    [System.NonSerialized]
    public static float FALL_FACTOR = 0.85f;

    [System.NonSerialized]
    public static int BOMB_SCORE = 1; //in milions

    [System.NonSerialized]
    public static int FRUIT_SCORE = 500; //in thousends

    /// <summary>
    /// Element type codes compared against elementType; every check tests only for BOMB_ELEMENT, so
    /// NONE and the fruit codes all follow the non-bomb path.
    /// </summary>
    [System.NonSerialized]
    public static int NONE = -1;

    [System.NonSerialized]
    public static int FRUIT_01_ELEMENT = 1;

    [System.NonSerialized]
    public static int FRUIT_02_ELEMENT = 2;

    [System.NonSerialized]
    public static int FRUIT_03_ELEMENT = 3;

    [System.NonSerialized]
    public static int BOMB_ELEMENT = 0;

    /// <summary>
    /// Public and serialized, so the value set on the prefab replaces the constructor's NONE.
    /// </summary>
    public int elementType;
    private int jumpState;
    /// <summary>
    /// Vertical speed factor: it starts at 1, drops to 0 on the way up, then grows again from 0
    /// while falling.
    /// </summary>
    private float acceleration;
    /// <summary>
    /// Multiplier on the camera speed for horizontal drift, chosen once in Awake.
    /// </summary>
    private float speed;
    /// <summary>
    /// Spin direction, either -1 or 1.
    /// </summary>
    private float rotWay;
    private bool isVisible;
    
    public SliceHandler sliceScript;
    public TextMesh textScore;
    public Transform jumpEffectPrefab;
    public Transform bombEffectPrefab;
    public Transform splatEffectPrefab;

    //cache for performance
    private Transform textScoreTransform;
    private Renderer textScoreRenderer;
    private Transform objectTransform;
    private Renderer objectRenderer;
    private BoxCollider objectCollider;

    public EmittedElementHandler() { elementType = NONE; jumpState = JUMP_UP; acceleration = 1; }

    public virtual void Awake () 
    {
        // A non-integral piece that has not been sliced is moved to the sliced-enemies layer and
        // loses this component. Disabling it first also stops Start from running, since Start
        // would read cached fields that this branch never fills.
        if (sliceScript != null && !sliceScript.isIntegralPart && sliceScript.sliceCount == 0)
        {
            if (elementType != BOMB_ELEMENT) textScore.gameObject.active = false;
            gameObject.layer = StageHandler.SLICED_ENEMIES;
            enabled = false;
            Destroy(this);
        }
        else
        {
            if (elementType != BOMB_ELEMENT)
            {
                //cache for performance
                textScoreTransform = textScore.transform;
                textScoreRenderer = textScore.renderer;
            }

            //cache for performance
            objectTransform = transform;
            objectRenderer = renderer;
            objectCollider = (BoxCollider)collider;

            // The integer overload excludes its upper bound, so this yields 0 or 1 with equal
            // odds.
            int randomValue = Random.Range(0,2);
            if (randomValue == 0) rotWay = -1; else rotWay = 1;

            // Worked example: an element 0.3 units ahead of the player gets speed 1.4 - 0.3 = 1.1,
            // so elements further ahead drift more slowly; elements at or behind the player get
            // 1.8.
            float playerCurrentXPos = CameraHandler.camCurrentXPos-PlayerHandler.DIST_FROM_CAM_X;
            if (objectTransform.position.x > playerCurrentXPos) speed = 1.4f-Mathf.Abs(objectTransform.position.x-playerCurrentXPos); else speed = 1.8f; 

            if (elementType != BOMB_ELEMENT) textScore.gameObject.active = false;
            // Update turns the collider back on during the climb, once acceleration has dropped to
            // 0.5.
            if (collider.enabled == true) collider.enabled = false; //enebled soon to avoid weird off screen initial hits
        }
    }

    public virtual void Start()
    {
        // The offset (extents.y - center.y) * scale.y reaches from the pivot to the collider's
        // bottom edge, e.g. extents 0.5, center 0 and scale 2 put the effect 1 unit below the
        // pivot.
        Vector3 jumpEffectPosition = new Vector3(
            objectTransform.position.x,
            objectTransform.position.y-(-objectCollider.center.y+objectCollider.extents.y)*objectTransform.localScale.y, //position the jump effect just at the bottom of the element
            0);

        Transform objectJumpEffect = (Transform) Instantiate(jumpEffectPrefab,jumpEffectPosition,jumpEffectPrefab.rotation);

        //new position
        Vector3 tempVect = objectJumpEffect.position;
        tempVect.z = StageHandler.STAGE_Z_POS;
        objectJumpEffect.position = tempVect;

        // Parenting to the element's parent keeps the effect from moving or spinning with the
        // element.
        objectJumpEffect.parent = objectTransform.parent;

        AudioManager.PlaySoundFX(AudioManager.JUMP);
    }

    public virtual void Update()
    {
        if (LoopHandler.gameInPause) return;

        //Avoid pause effects
        float deltaTime = Time.deltaTime;
        // A long frame, such as 0.2 s after a hitch, is counted as 0.0625 s, so one frame never
        // moves anything further than a 16 fps frame would.
        if (deltaTime >= 0.0625f) deltaTime = 0.0625f; //assume 16fps as minimun fps
        
        if (elementType != BOMB_ELEMENT && sliceScript.sliceState == SliceHandler.SLICED_OBJECT)
        {
            // The fade below lowers the score's alpha on every sliced frame, so an alpha of
            // exactly 1 marks the first sliced frame and this block runs once.
            if(textScoreRenderer.material.color.a == 1) 
            {
                textScore.gameObject.active = true; //show score just the first time is sliced
                objectTransform.localEulerAngles = new Vector3(0,180,0); //flip element vertically if is sliced
                
                Vector3 splatEffectPosition = objectTransform.position;
                
                //New position
                Transform objectSplatEffect = (Transform) Instantiate(splatEffectPrefab,splatEffectPosition,splatEffectPrefab.rotation);
                Vector3 newPos = objectSplatEffect.position;
                newPos.z = StageHandler.STAGE_Z_POS;
                objectSplatEffect.position = newPos;
                objectSplatEffect.parent = objectTransform.parent;

                //New color
                if (elementType == FRUIT_01_ELEMENT)
                {
                    objectSplatEffect.renderer.material.color = new Color(1.0f, 0.8f, 0.6f, 1.0f);
                }
                else if (elementType == FRUIT_02_ELEMENT)
                {
                    objectSplatEffect.renderer.material.color = new Color(1.0f, 0.8f, 0.0f, 1.0f);
                }
                else if (elementType == FRUIT_03_ELEMENT)
                {
                    objectSplatEffect.renderer.material.color = new Color(0.75f, 0.35f, 0.43f, 1.0f);
                }

                AudioManager.PlaySoundFX(AudioManager.SQUASH);
            }

            //Move score
            Vector3 newPos2 = textScoreTransform.position;
            newPos2.y = textScoreTransform.position.y+deltaTime*0.15f;
            textScoreTransform.position = newPos2;
            
            //Score fade out
            Color newCol = textScoreRenderer.material.color;
            // The score loses 1 alpha per second and the element 3, so the element is invisible
            // after about 0.33 s, while destruction waits about 1 s for the score text.
            newCol.a = textScoreRenderer.material.color.a-deltaTime;
            textScoreRenderer.material.color = newCol;

            //Element fade out also but a bit faster
            Color newCol2 = objectRenderer.material.color;
            newCol2.a = objectRenderer.material.color.a-deltaTime*3;
            objectRenderer.material.color = newCol2;
            
            //Destroy element when is 100% transparent
            if (textScoreRenderer.material.color.a <= 0) Destroy(gameObject);
        }
        else if (elementType == BOMB_ELEMENT && sliceScript.sliceState == SliceHandler.SLICED_OBJECT)
        {
            // Runs once, because deactivating the bomb at the end of this branch stops its Update.
            Vector3 bombEffectPosition = objectTransform.position;

            //New position
            Transform objectBombEffect = (Transform) Instantiate(bombEffectPrefab,bombEffectPosition,bombEffectPrefab.rotation);
            Vector3 newPos = objectBombEffect.position;
            newPos.z = StageHandler.STAGE_Z_POS;
            objectBombEffect.position = newPos;
            // The explosion goes to the bomb's parent: under the bomb, which is deactivated below,
            // it and its BOMB collider would be hidden at once (a child shares its parent's state).
            objectBombEffect.parent = objectTransform.parent;
            
            AudioManager.PlaySoundFX(AudioManager.BOMB_EXPLODE);
            
            gameObject.active = false; //Deactivate the bomb: is not destroy because I doesn't want to break other object event bubling.
        }
        else
        {
            if (jumpState == JUMP_DW)
            {
                // At 60 fps (deltaTime about 0.0167) each frame adds about 0.0256, so the fall
                // speeds up smoothly; the climb below subtracts the same amount, so from 1 it
                // reaches 0 in about 39 frames.
                acceleration += 2*deltaTime*deltaTime+1.5f*deltaTime; 
                
                Vector3 newPosJS = objectTransform.position;
                newPosJS.y = objectTransform.position.y-deltaTime*FALL_FACTOR*acceleration;
                objectTransform.position = newPosJS;

                // Falling spins against the climbing direction at twice the rate factor, 200
                // against 100.
                objectTransform.Rotate(0,0,-acceleration*rotWay*deltaTime*200);
            }
            else if (jumpState == JUMP_UP)
            {
                acceleration -= 2*deltaTime*deltaTime+1.5f*deltaTime; 
                
                Vector3 newPosJS = objectTransform.position;
                newPosJS.y = objectTransform.position.y+deltaTime*FALL_FACTOR*acceleration;
                objectTransform.position = newPosJS;

                objectTransform.Rotate(0,0,acceleration*rotWay*deltaTime*100);
                
                // At the apex acceleration is clamped to 0 before switching, so the fall starts
                // from rest.
                if (acceleration <= 0) { jumpState = JUMP_DW; acceleration = 0; }
                else if (acceleration <= 0.5f && collider.enabled == false) collider.enabled = true; //enable collider to slice when is in a good position.
            }

            Vector3 newPos = objectTransform.position;
            // Horizontal movement applies in both flight phases and follows the camera, scaled by
            // the speed chosen in Awake.
            newPos.x = objectTransform.position.x+deltaTime*CameraHandler.camSpeed*speed; //adjust movement to camaera speed
            objectTransform.position = newPos;
        }
     }

    public virtual void OnBecameVisible()
    {
        if (isVisible == false) isVisible = true;
    }
    
    /// <summary>
    /// As a coroutine this waits CAM_DEALLOC_TTL seconds first, so an element that briefly leaves
    /// the view and returns survives.
    /// </summary>
    public virtual IEnumerator OnBecameInvisible()
    { 
        yield return new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL);
        if (objectRenderer.isVisible == true) yield break;
        Destroy(gameObject);
    }

    public virtual void AddScore()
    {
        // Bombs report BOMB_SCORE and every other type FRUIT_SCORE to ScoreHandler.
        if (elementType == BOMB_ELEMENT) ScoreHandler.ComputeScore(BOMB_SCORE,false);
        else ScoreHandler.ComputeScore(FRUIT_SCORE,false);
    }
}
