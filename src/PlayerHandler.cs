/*
 * Drives the runner hero of a side-scrolling game. It places the hero beside the camera, moves it
 * up and down with a hand-rolled speed value, steps sprite UV frames, and switches among sword,
 * shuriken and tiger modes that drain shared charges. Update works in two passes: a movement and
 * animation pass, then a state machine over playerState (NONE, BORN, LIVE, DEAD, ZOMBIE).
 * OnTriggerEnter tracks the current and previous platform from collider contacts and performs
 * landings. The visibility callbacks turn a drop below the camera into death or, in tiger mode, a
 * forced respawn that Update completes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerHandler : MonoBehaviour
{
    /// <summary>
    /// A -1 sentinel shared by playerState, jumpState and the frame fields. As playerState it means
    /// no platform has been touched yet, and as jumpState it means the hero stands on a platform. A
    /// framesCount of NONE keeps Update from animating.
    /// </summary>
    [System.NonSerialized]
    public static int NONE;
    /// <summary>
    /// BORN is never assigned in the static constructor, so it holds the int default 0. playerState
    /// moves from NONE to BORN on the first platform contact, and from BORN to LIVE once the gap to
    /// the camera reaches DIST_FROM_CAM_X.
    /// </summary>
    [System.NonSerialized]
    public static int BORN;
    /// <summary>
    /// LIVE runs the full game logic, DEAD fades the sprite out and ZOMBIE is the end state.
    /// Update's movement pass excludes only DEAD, so a ZOMBIE hero keeps falling and animating
    /// while no state branch runs.
    /// </summary>
    [System.NonSerialized]
    public static int LIVE;
    [System.NonSerialized]
    public static int DEAD;
    [System.NonSerialized]
    public static int ZOMBIE;
    /// <summary>
    /// jumpState uses its own scale: JUMP_UP keeps the default 0, JUMP_DW is 1 and FALLING is 2.
    /// Equal numbers in jumpState and playerState, such as JUMP_DW and LIVE both being 1, carry no
    /// shared meaning.
    /// </summary>
    [System.NonSerialized]
    public static int JUMP_UP;
    [System.NonSerialized]
    public static int JUMP_DW;
    [System.NonSerialized]
    public static int FALLING;
    /// <summary>
    /// Horizontal gap between the camera x and the LIVE hero. AdjustToCurrentScreen overwrites it
    /// for each screen aspect ratio, and BORN, tiger entry and tiger exit all place the hero
    /// relative to it.
    /// </summary>
    [System.NonSerialized]
    public static float DIST_FROM_CAM_X;
    [System.NonSerialized]
    public static float DIST_FROM_CAM_Y;
    /// <summary>
    /// Height added to the hero when tiger mode ends because the tiger dropped out of view. It
    /// lifts the rebuilt runner before its forced jump.
    /// </summary>
    [System.NonSerialized]
    public static float PLAYER_RESPAWN_Y;
    /// <summary>
    /// Vertical speed multiplier: each frame y moves by deltaTime × FALL_FACTOR × acceleration, so
    /// with acceleration 1.0 the hero rises at 0.85 units per second.
    /// </summary>
    [System.NonSerialized]
    public static float FALL_FACTOR;
    [System.NonSerialized]
    public static int MAX_LIFE_POINTS;
    /// <summary>
    /// Changed at runtime despite the upper-case name. Landing resets it to 2 whenever
    /// extraJumpCount is 0, so a raised value grants extra air jumps only until the extra count is
    /// used up.
    /// </summary>
    [System.NonSerialized]
    public static int MAX_JUMPS_COUNT;
    [System.NonSerialized]
    public static int MAX_CAT_POINTS;
    /// <summary>
    /// Seconds between automatic shuriken throws in shuriken mode.
    /// </summary>
    [System.NonSerialized]
    public static float SHURIKEN_TTL;
    /// <summary>
    /// When swordCharge is at or above this level, shuriken mode can end (if the slicer is enabled)
    /// and the charged message is raised.
    /// </summary>
    [System.NonSerialized]
    public static float MAX_SHURIKEN_MODE_ON;
    /// <summary>
    /// Floor for both swordCharge and tigerCharge. Reaching it turns sword mode into shuriken mode
    /// or ends tiger mode, and the charge is clamped to it.
    /// </summary>
    [System.NonSerialized]
    public static float MIN_SWORD_CHARGE;
    /// <summary>
    /// Charge drained per second while slicing; super sword drains at half that rate. A full charge
    /// of 1.0 therefore lasts 0.99 / 0.3 ≈ 3.3 s normally and about 6.6 s with super damage.
    /// </summary>
    [System.NonSerialized]
    public static float SWORD_CONSUMPTION;
    /// <summary>
    /// Tiger charge drained per second. Going from 1.0 down to 0.01 takes 9.9 s, on top of the 0.15
    /// s transformation delay.
    /// </summary>
    [System.NonSerialized]
    public static float TIGER_CONSUMPTION;
    [System.NonSerialized]
    public static float TIGER_EAT_RECHARGE;
    /// <summary>
    /// While rising, a further jump is accepted only after acceleration has decayed from its launch
    /// value of 1.0 to this value or below. At 60 fps that takes about six frames, roughly 0.1 s.
    /// </summary>
    [System.NonSerialized]
    public static float MIN_JUMP_ACC;
    /// <summary>
    /// Seconds a damage tint lasts. The post-tiger window lasts this value plus 0.5 s.
    /// </summary>
    [System.NonSerialized]
    public static float DAMAGED_TTL;
    /// <summary>
    /// Seconds the charged and checkpoint texts stay visible.
    /// </summary>
    [System.NonSerialized]
    public static float MSG_TTL;
    /// <summary>
    /// Base damage values. swordDamage and shurikenDamage are compared with these to tell normal
    /// from super, and any shuriken damage other than SHURIKEN_DMG tags a thrown shuriken as super.
    /// </summary>
    [System.NonSerialized]
    public static int SWORD_DMG;
    [System.NonSerialized]
    public static int SUPER_SWORD_DMG;
    [System.NonSerialized]
    public static int SHURIKEN_DMG;
    [System.NonSerialized]
    public static int SUPER_SHURIKEN_DMG;
    [System.NonSerialized]
    public static int BOMB_DMG;
    /// <summary>
    /// Seconds a super damage value lasts, counted from the first LIVE frame in which Update sees
    /// it. The shuriken one is an int but is compared against float timers.
    /// </summary>
    [System.NonSerialized]
    public static float SUPER_SWORD_TTL;
    [System.NonSerialized]
    public static int SUPER_SHURIKEN_TTL;
    [System.NonSerialized]
    public static int SANDALS_JUMP_COUNT;
    /// <summary>
    /// Seconds per animation frame; falling steps through frames more slowly than running.
    /// </summary>
    [System.NonSerialized]
    public static float PLAYER_ANIM_RUN_SPEED;
    [System.NonSerialized]
    public static float PLAYER_ANIM_FALL_SPEED;
    /// <summary>
    /// Frame counts map to the SPRITE_X8_FRAME_01..08 UV sets; the arm uses only the first six.
    /// </summary>
    [System.NonSerialized]
    public static int PLAYER_FRAMES_COUNT;
    [System.NonSerialized]
    public static float ARM_ANIM_SHURIKEN_SPEED;
    [System.NonSerialized]
    public static int ARM_FRAMES_COUNT;
    [System.NonSerialized]
    public static int playerState;
    [System.NonSerialized]
    public static int jumpState;
    /// <summary>
    /// One-frame jump input. The LIVE branch reads it and then clears it, so a request that cannot
    /// be honored in that frame is dropped, not queued. The one exception is after a tiger leaves
    /// the screen, when the branch sets it to force a jump.
    /// </summary>
    [System.NonSerialized]
    public static bool jumpRequest;
    /// <summary>
    /// Jumps since the last landing. Values 1 and 2 choose which rising frame the body holds, and
    /// values above 2 switch the jump sound.
    /// </summary>
    [System.NonSerialized]
    public static int jumpCount;
    /// <summary>
    /// Number of landings that may still follow a jump beyond the second. Each such landing
    /// decrements it, and at 0 MAX_JUMPS_COUNT falls back to 2.
    /// </summary>
    [System.NonSerialized]
    public static int extraJumpCount;
    [System.NonSerialized]
    public static int swordDamage;
    [System.NonSerialized]
    public static int shurikenDamage;
    /// <summary>
    /// Charges range from MIN_SWORD_CHARGE (0.01) up to 1.0, the value set on reset.
    /// </summary>
    [System.NonSerialized]
    public static float swordCharge;
    [System.NonSerialized]
    public static float tigerCharge;
    /// <summary>
    /// Charge value from before this frame's drain, or MIN_SWORD_CHARGE when a mode begins; Update
    /// only writes these.
    /// </summary>
    [System.NonSerialized]
    public static float lastSwordCharge;
    [System.NonSerialized]
    public static float lastTigerCharge;
    /// <summary>
    /// Once this is 0 or less, the next LIVE frame switches to DEAD and skips the rest of the LIVE
    /// branch.
    /// </summary>
    [System.NonSerialized]
    public static int lifePoints;
    [System.NonSerialized]
    public static int catPoints;
    [System.NonSerialized]
    public static bool shurikenModeOn;
    [System.NonSerialized]
    public static bool tigerModeOn;
    /// <summary>
    /// Stays true for DAMAGED_TTL + 0.5 = 1.5 s after tiger mode ends.
    /// </summary>
    [System.NonSerialized]
    public static bool isPostTigerMode;
    /// <summary>
    /// While true, the LIVE branch tints the hero red-orange and clears the flag after DAMAGED_TTL.
    /// Tiger mode clears it on entry and on exit.
    /// </summary>
    [System.NonSerialized]
    public static bool isPlayerDamaged;
    /// <summary>
    /// Hero y, recorded at the end of every LIVE frame and on each landing.
    /// </summary>
    [System.NonSerialized]
    public static float playerCurrentYPos;
    /// <summary>
    /// The y the hero's origin must have for its feet to rest on the current platform top. It is
    /// recomputed on each platform contact and whenever tiger mode changes the hero's scale.
    /// </summary>
    [System.NonSerialized]
    public static float playerYPosOnPlatform;
    /// <summary>
    /// A speed multiplier, not a physical acceleration. It is set to 1.0 at a jump, decays to 0 at
    /// the apex, then grows again while descending.
    /// </summary>
    [System.NonSerialized]
    public static float acceleration;
    /// <summary>
    /// One-shot request: when true, the next LIVE frame shows the checkpoint text for MSG_TTL
    /// seconds and clears the flag.
    /// </summary>
    [System.NonSerialized]
    public static bool showCheckpointMsg;

    /// <summary>
    /// Timers at -1.0 are inactive; Update counts a timer only while it is 0 or more. The aura tint
    /// starts cyan with alpha 1, and framesCount at NONE keeps Update from animating until Start
    /// sets it.
    /// </summary>
    public PlayerHandler()
    {
        superSwordTimer = -1.0f;
        superShurikenTimer = -1.0f;
        textCheckpointMsgTimer = -1.0f;
        textChargedMsgTimer = -1.0f;
        playerLastJumpMaxYPos = -1.0f;
        currentFrame = NONE;
        currentFrame2 = NONE;
        framesCount = NONE;
        framesCount2 = NONE;
        slowDwFactor = 1.0f;
        tintColor = new Color(0.0f, 1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Sets the shared defaults. Start repeats most of these resets so each run begins from the
    /// same values, because static fields are shared rather than rebuilt per instance.
    /// </summary>
    static PlayerHandler()
    {
        NONE = -1;
        LIVE = 1;
        DEAD = 2;
        ZOMBIE = 3;
        JUMP_DW = 1;
        FALLING = 2;
        DIST_FROM_CAM_X = 0.3f;
        DIST_FROM_CAM_Y = 0.1625f;
        PLAYER_RESPAWN_Y = 0.21f;
        FALL_FACTOR = 0.85f;
        MAX_LIFE_POINTS = 3;
        MAX_JUMPS_COUNT = 2;
        MAX_CAT_POINTS = 3;
        SHURIKEN_TTL = 0.4f;
        MAX_SHURIKEN_MODE_ON = 0.4f;
        MIN_SWORD_CHARGE = 0.01f;
        SWORD_CONSUMPTION = 0.3f;
        TIGER_CONSUMPTION = 0.1f;
        TIGER_EAT_RECHARGE = 0.025f;
        MIN_JUMP_ACC = 0.8f;
        DAMAGED_TTL = 1.0f;
        MSG_TTL = 2.0f;
        SWORD_DMG = 2;
        SUPER_SWORD_DMG = 6;
        SHURIKEN_DMG = 1;
        SUPER_SHURIKEN_DMG = 2;
        BOMB_DMG = 4;
        SUPER_SWORD_TTL = 8.0f;
        SUPER_SHURIKEN_TTL = 8;
        SANDALS_JUMP_COUNT = 3;
        PLAYER_ANIM_RUN_SPEED = 0.05f;
        PLAYER_ANIM_FALL_SPEED = 0.071f;
        PLAYER_FRAMES_COUNT = 8;
        ARM_ANIM_SHURIKEN_SPEED = 0.05f;
        ARM_FRAMES_COUNT = 6;
        playerState = NONE;
        jumpState = NONE;
        swordDamage = SWORD_DMG;
        shurikenDamage = SHURIKEN_DMG;
        swordCharge = 1.0f;
        tigerCharge = 1.0f;
        lastSwordCharge = swordCharge;
        lastTigerCharge = tigerCharge;
        lifePoints = MAX_LIFE_POINTS;
        acceleration = 0.75f;
    }

    /// <summary>
    /// Caches components so later methods avoid repeated lookups; Unity calls Awake before Start,
    /// and Start relies on these. Reading MeshFilter.mesh gives this object its own mesh instance,
    /// so the UV swaps in Update affect only this hero. The hero's own collider must be a
    /// BoxCollider, or the cast throws.
    /// </summary>
    public virtual void Awake()
    {
        playerMesh = playerMeshFilter.mesh;
        playerTransform = base.transform;
        playerRenderer = base.renderer;
        playerRigidbody = base.rigidbody;
        playerPlatformCollider = (BoxCollider)base.collider;
        armMesh = armMeshFilter.mesh;
        armRenderer = armMeshFilter.renderer;
        textChargedTransform = textCharged.transform;
        textCheckpointTransform = textCheckpoint.transform;
    }

    /// <summary>
    /// Resets all shared state for a new run and puts the hero at the camera's default height, 0.1
    /// ahead of its default x. The hero stays in the NONE state until the first platform contact.
    /// </summary>
    public virtual void Start()
    {
        playerState = NONE;
        // The hero starts as if rising with acceleration 0.75. It drifts upward, peaks after about
        // 22 frames (roughly 0.37 s) at 60 fps, then descends until OnTriggerEnter lands it.
        jumpState = JUMP_UP;
        jumpRequest = false;
        jumpCount = 0;
        extraJumpCount = 0;
        swordDamage = SWORD_DMG;
        shurikenDamage = SHURIKEN_DMG;
        swordCharge = 1.0f;
        tigerCharge = 1.0f;
        lastSwordCharge = swordCharge;
        lastTigerCharge = tigerCharge;
        lifePoints = MAX_LIFE_POINTS;
        catPoints = 0;
        shurikenModeOn = false;
        tigerModeOn = false;
        isPostTigerMode = false;
        isPlayerDamaged = false;
        playerCurrentYPos = CameraHandler.CAM_DEFAULT_POS.y;
        playerYPosOnPlatform = 0;
        acceleration = 0.75f;
        showCheckpointMsg = false;
        Transform effectCloneObj;
        Vector3 position = playerTransform.position;
        position.x = CameraHandler.CAM_DEFAULT_POS.x + 0.1f;
        playerTransform.position = position;
        position = playerTransform.position;
        position.y = playerCurrentYPos;
        playerTransform.position = position;
        textCharged.transform.gameObject.active = false;
        textCheckpoint.transform.gameObject.active = false;
        playerRenderer.material.mainTexture = ranTex;
        currentFrame = 1;
        animSpeed = PLAYER_ANIM_RUN_SPEED;
        framesCount = PLAYER_FRAMES_COUNT;
        currentFrame2 = 1;
        animSpeed2 = ARM_ANIM_SHURIKEN_SPEED;
        framesCount2 = ARM_FRAMES_COUNT;
        playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
        armMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
        // Spawns a leaves effect at the hero, pushed to stage depth and parented beside the hero
        // rather than under it, so the effect does not follow the hero's later movement.
        effectCloneObj = (Transform)Instantiate(leavesEffectPrefab, playerTransform.position, leavesEffectPrefab.rotation);
        position = effectCloneObj.position;
        position.z = StageHandler.STAGE_Z_POS;
        effectCloneObj.position = position;
        effectCloneObj.parent = playerTransform.parent;
        AdjustToCurrentScreen();
    }

    /// <summary>
    /// Picks the hero's camera gap from LoopHandler.deviceScreenAR. Each of six known ratios has
    /// its own value, and any other value leaves DIST_FROM_CAM_X as it was, initially 0.3.
    /// </summary>
    public virtual void AdjustToCurrentScreen()
    {
        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2)
            DIST_FROM_CAM_X = 0.3f;
        else
            if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
                DIST_FROM_CAM_X = 0.26f;
            else
                if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
                    DIST_FROM_CAM_X = 0.33f;
                else
                    if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
                        DIST_FROM_CAM_X = 0.34f;
                    else
                        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
                            DIST_FROM_CAM_X = 0.365f;
                        else
                            if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
                                DIST_FROM_CAM_X = 0.31f;
    }

    /// <summary>
    /// Runs the per-frame logic in two passes. The first pass, skipped only when DEAD, moves the
    /// hero vertically according to jumpState and advances the body and arm sprite frames. The
    /// second is the state machine: BORN slides the hero into place, LIVE handles jumps, weapon
    /// modes, tiger mode, messages, aura, damage tint and horizontal travel, and DEAD fades the
    /// sprite.
    /// </summary>
    public virtual void Update()
    {
        // While paused nothing advances, timers included, so a pause does not eat into message or
        // mode durations.
        if (LoopHandler.gameInPause)
            return;
        // Caps the step at 0.0625 s (16 fps). A long frame advances motion, timers and charge
        // drain by at most that much, so game time then runs slower than real time.
        float deltaTime = Time.deltaTime;
        if (deltaTime >= 0.0625f)
            deltaTime = 0.0625f;
        int howToIndex = -1;
        Vector3 position;
        if (playerState != DEAD)
        {
            // A standing hero with no platform under it, for example after walking off an edge,
            // starts a fall from zero speed.
            if (jumpState == NONE && !isPlayerOnPlatform)
            {
                jumpState = FALLING;
                acceleration = 0;
                animSpeed = PLAYER_ANIM_FALL_SPEED;
            }

            // Descent: acceleration grows by 2·dt² + 2·dt per frame, about 0.034 at 60 fps. After
            // half a second it is near 1.0, so the hero drops at about 0.85 units per second and
            // is still speeding up.
            if (jumpState == JUMP_DW)
            {
                acceleration += 2 * deltaTime * deltaTime + 2 * deltaTime;
                position = playerTransform.position;
                position.y = playerTransform.position.y - deltaTime * FALL_FACTOR * acceleration;
                playerTransform.position = position;
                if (!tigerModeOn)
                {
                    // Outside tiger mode the body tilts down toward 15 degrees while descending
                    // and snaps to exactly 15 once reached. Visible texts copy the same rotation
                    // so they stay aligned with the sprite.
                    if (!(playerTransform.localEulerAngles.z <= 15))
                        playerTransform.Rotate(0, 0, 44 * deltaTime * -acceleration);
                    else
                        if (playerTransform.localEulerAngles.z != 15)
                        playerTransform.localEulerAngles = new Vector3(0, 180, 15);
                    if (textCharged.transform.gameObject.active)
                        textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                    if (textCheckpoint.transform.gameObject.active)
                        textCheckpointTransform.localEulerAngles = playerTransform.localEulerAngles;
                }
            }
            else
                if (jumpState == JUMP_UP)
                {
                    // Rise: acceleration starts at 1.0 from the jump and loses 2·dt² + 2·dt per
                    // frame, or 1.5 times that in tiger mode. At 60 fps the normal step is about
                    // 0.034, so the rise lasts about 30 frames (0.5 s) and climbs about 0.85 × 0.5
                    // × 0.5 ≈ 0.21 units. The tiger step is about 0.025, so a tiger rise lasts
                    // about 40 frames.
                    if (!tigerModeOn)
                        acceleration -= 2 * deltaTime * deltaTime + 2 * deltaTime;
                    else
                        acceleration -= 1.5f * deltaTime * deltaTime + 1.5f * deltaTime;
                    position = playerTransform.position;
                    position.y = playerTransform.position.y + deltaTime * FALL_FACTOR * acceleration;
                    playerTransform.position = position;
                    if (!tigerModeOn)
                    {
                        // Rising tilts the body up toward 30 degrees at a rate proportional to the
                        // remaining acceleration, snapping to exactly 30.
                        if (!(playerTransform.localEulerAngles.z >= 30))
                            playerTransform.Rotate(0, 0, 44 * deltaTime * acceleration);
                        else
                            if (playerTransform.localEulerAngles.z != 30)
                            playerTransform.localEulerAngles = new Vector3(0, 180, 30);
                        if (textCharged.transform.gameObject.active)
                            textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                        if (textCheckpoint.transform.gameObject.active)
                            textCheckpointTransform.localEulerAngles = playerTransform.localEulerAngles;
                    }

                    // At the apex the jump turns into a descent from zero speed. The apex y is
                    // stored so OnTriggerEnter can decide whether a ghost tile below counts as a
                    // landing.
                    if (!(acceleration > 0))
                    {
                        jumpState = JUMP_DW;
                        acceleration = 0;
                        animSpeed = PLAYER_ANIM_FALL_SPEED;
                        playerLastJumpMaxYPos = playerTransform.position.y;
                    }
                }
                else
                    if (jumpState == FALLING)
                    {
                        // A plain fall follows the same speed curve as a descent but leaves the
                        // tilt untouched.
                        acceleration += 2 * deltaTime * deltaTime + 2 * deltaTime;
                        position = playerTransform.position;
                        position.y = playerTransform.position.y - deltaTime * FALL_FACTOR * acceleration;
                        playerTransform.position = position;
                    }

            // Body animation: the timer keeps its remainder after each step so frames stay on
            // schedule, but at most one frame advances per Update even if the timer holds several
            // intervals.
            if (framesCount != NONE)
            {
                animateTimer += deltaTime;
                if (!(animateTimer < animSpeed))
                {
                    animateTimer -= animSpeed;
                    if (!tigerModeOn)
                    {
                        // Outside tiger mode, frames cycle 1 to 8 on the ground and while falling.
                        // During a rise, the first jump advances until frame 4 and holds there,
                        // the second until frame 8, and a rise with jumpCount above 2 freezes the
                        // current frame.
                        if (jumpState != JUMP_UP)
                            currentFrame++;
                        else
                            if (jumpState == JUMP_UP && jumpCount == 1 && currentFrame != 4)
                            currentFrame++;
                        else
                            if (jumpState == JUMP_UP && jumpCount == 2 && currentFrame != 8)
                            currentFrame++;
                        if (currentFrame > framesCount)
                            currentFrame = 1;
                    }
                    else
                    {
                        // In tiger mode only frames 1 to 7 are used, because the wrap happens
                        // above framesCount - 1. During a rise the body advances until it reaches
                        // frame 1 and holds there.
                        if (jumpState != JUMP_UP)
                            currentFrame++;
                        else
                            if (jumpState == JUMP_UP && currentFrame != 1)
                            currentFrame++;
                        if (currentFrame > framesCount - 1)
                            currentFrame = 1;
                    }

                    if (currentFrame == 1)
                        playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
                    else
                        if (currentFrame == 2)
                            playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_02;
                        else
                            if (currentFrame == 3)
                                playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_03;
                            else
                                if (currentFrame == 4)
                                    playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_04;
                                else
                                    if (currentFrame == 5)
                                        playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_05;
                                    else
                                        if (currentFrame == 6)
                                            playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_06;
                                        else
                                            if (currentFrame == 7)
                                                playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_07;
                                            else
                                                if (currentFrame == 8)
                                                    playerMesh.uv = SpriteInfo.SPRITE_X8_FRAME_08;
                }

                // The arm throw animation ping-pongs. At 0.05 s per step it counts up; stepping
                // past 6 flips direction, lands on frame 5 and halves the interval to 0.025 s. It
                // then counts down, and stepping below 1 flips back to frame 2 at the original
                // interval. A steady cycle takes 5 × 0.05 + 5 × 0.025 = 0.375 s.
                if (shurikenModeOn)
                {
                    animateTimer2 += deltaTime;
                    if (!(animateTimer2 < animSpeed2))
                    {
                        animateTimer2 -= animSpeed2;
                        if (!armAnimDone)
                            currentFrame2++;
                        else
                            if (armAnimDone)
                            currentFrame2--;
                        if (currentFrame2 > framesCount2 && !armAnimDone)
                        {
                            armAnimDone = true;
                            currentFrame2 = framesCount2 - 1;
                            animSpeed2 *= 0.5f;
                        }
                        else
                            if (currentFrame2 < 1 && armAnimDone)
                            {
                                armAnimDone = false;
                                currentFrame2 = 2;
                                animSpeed2 *= 2;
                            }

                        if (currentFrame2 == 1)
                            armMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
                        else
                            if (currentFrame2 == 2)
                                armMesh.uv = SpriteInfo.SPRITE_X8_FRAME_02;
                            else
                                if (currentFrame2 == 3)
                                    armMesh.uv = SpriteInfo.SPRITE_X8_FRAME_03;
                                else
                                    if (currentFrame2 == 4)
                                        armMesh.uv = SpriteInfo.SPRITE_X8_FRAME_04;
                                    else
                                        if (currentFrame2 == 5)
                                            armMesh.uv = SpriteInfo.SPRITE_X8_FRAME_05;
                                        else
                                            if (currentFrame2 == 6)
                                                armMesh.uv = SpriteInfo.SPRITE_X8_FRAME_06;
                    }
                }
            }
        }

        // BORN: the hero travels at a shrinking share of camera speed, so the camera gains on it
        // until the gap reaches DIST_FROM_CAM_X. The hero is then snapped exactly that far behind
        // the camera and becomes LIVE.
        if (playerState == BORN)
        {
            position = playerTransform.position;
            position.x = playerTransform.position.x + CameraHandler.camSpeed * slowDwFactor * deltaTime;
            playerTransform.position = position;
            float distFromCam = System.Math.Abs(CameraHandler.camCurrentXPos - playerTransform.position.x);
            if (distFromCam < DIST_FROM_CAM_X)
            {
                // The share starts at 1 and loses 0.75 per second, bottoming out at 0.1 after 1.2
                // s. It is set to 0 on leaving BORN and is used nowhere else.
                slowDwFactor -= deltaTime * 0.75f;
                if (slowDwFactor < 0.1f)
                    slowDwFactor = 0.1f;
            }
            else
            {
                playerState = LIVE;
                position = playerTransform.position;
                position.x = CameraHandler.camCurrentXPos - DIST_FROM_CAM_X;
                playerTransform.position = position;
                slowDwFactor = 0;
                howToIndex = 1;
                // Each how-to tip shows only once. When tips are enabled and a tip is not yet
                // marked, the game is asked to pause, the tip is marked, and the mark is stored in
                // PlayerPrefs under "howTo" + index + "-show". Tips 1 to 3 can all be marked in
                // the same frame.
                if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                {
                    LoopHandler.needHowToPlayPause = true;
                    LoopHandler.howToTextsNeededList[howToIndex] = 1;
                    PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                }

                howToIndex = 2;
                if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                {
                    LoopHandler.needHowToPlayPause = true;
                    LoopHandler.howToTextsNeededList[howToIndex] = 1;
                    PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                }

                howToIndex = 3;
                if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                {
                    LoopHandler.needHowToPlayPause = true;
                    LoopHandler.howToTextsNeededList[howToIndex] = 1;
                    PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                }
            }
        }
        else
            if (playerState == LIVE)
            {
                // LIVE branch: while life remains, the jump, mode, message, damage and position
                // steps below run in that order every frame.
                if (lifePoints <= 0)
                    playerState = DEAD;
                else
                {
                    // A jump needs jumpCount below MAX_JUMPS_COUNT and, if the hero is already
                    // rising, acceleration at or below MIN_JUMP_ACC. In tiger mode a jump is
                    // allowed only while jumpCount is 0. Example: mid-rise with acceleration 0.9,
                    // a second tap is ignored and, because jumpRequest is cleared below, lost.
                    if (jumpState == JUMP_UP && !(acceleration > MIN_JUMP_ACC) && jumpCount < MAX_JUMPS_COUNT || jumpState != JUMP_UP && jumpCount < MAX_JUMPS_COUNT)
                        if (jumpRequest && !tigerModeOn || jumpRequest && tigerModeOn && jumpCount < 1)
                        {
                            jumpState = JUMP_UP;
                            jumpCount++;
                            acceleration = 1.0f;
                            animSpeed = PLAYER_ANIM_RUN_SPEED;
                            float effectX = playerTransform.position.x;
                            float effectY = playerTransform.position.y;
                            // The jump puff appears at the hero's feet. footOffset is the distance
                            // from the hero's origin down to the bottom of its box collider in
                            // local units: with center.y -0.005 and extents.y 0.0075 it is 0.0125,
                            // which is 0.0725 at scale 5.8.
                            float footOffset = -playerPlatformCollider.center.y + playerPlatformCollider.extents.y;
                            Vector3 effectPos = new Vector3(effectX, effectY - footOffset * playerTransform.localScale.y, 0);
                            Transform effectCloneObj = (Transform)Instantiate(jumpEffectPrefab, effectPos, jumpEffectPrefab.rotation);
                            position = effectCloneObj.position;
                            position.z = StageHandler.STAGE_Z_POS;
                            effectCloneObj.position = position;
                            effectCloneObj.parent = StageHandler.jumpFXTransform;
                            // Jumps one and two play the normal sound. Only a jump beyond the
                            // second, possible while MAX_JUMPS_COUNT is raised, plays the powered
                            // one.
                            if (jumpCount <= 2)
                                AudioManager.PlaySoundFX(AudioManager.JUMP);
                            else
                                AudioManager.PlaySoundFX(AudioManager.JUMP_POW);
                        }

                    // Shuriken mode throws automatically every SHURIKEN_TTL seconds. It carries
                    // the timer remainder so the rate stays steady, and tags each shuriken
                    // "normal" or "super" from the current damage.
                    if (shurikenModeOn && !tigerModeOn)
                    {
                        shurikenTimer += deltaTime;
                        if (!(shurikenTimer < SHURIKEN_TTL))
                        {
                            shurikenTimer -= SHURIKEN_TTL;
                            Transform effectCloneObj = (Transform)Instantiate(shurikenPrefab, playerTransform.position, shurikenPrefab.rotation);
                            position = effectCloneObj.position;
                            position.z = StageHandler.STAGE_Z_POS;
                            effectCloneObj.position = position;
                            effectCloneObj.parent = StageHandler.shurikenTransform;
                            if (shurikenDamage == SHURIKEN_DMG)
                                effectCloneObj.tag = "normal";
                            else
                                effectCloneObj.tag = "super";
                            AudioManager.PlaySoundFX(AudioManager.SHURIKEN_SHOOT);
                        }

                        // Shuriken mode ends only when swordCharge is at least 0.4 and the slicer
                        // is enabled. Ending it hides the arm, cancels super shuriken damage and
                        // rewinds the arm animation, so the next shuriken phase starts from frame
                        // 1.
                        if (!(swordCharge < MAX_SHURIKEN_MODE_ON) && FingerHandler.isSlicerEnabled)
                        {
                            shurikenModeOn = false;
                            shurikenTimer = 0;
                            armRenderer.enabled = false;
                            if (superShurikenTimer != -1.0f)
                            {
                                superShurikenTimer = -1.0f;
                                shurikenDamage = SHURIKEN_DMG;
                            }

                            animateTimer2 = 0;
                            currentFrame2 = 1;
                            animSpeed2 = ARM_ANIM_SHURIKEN_SPEED;
                            armAnimDone = false;
                        }

                        // The charged message is raised once per shuriken phase; showChargedMsg
                        // blocks repeats until the charge runs out again or tiger mode starts.
                        if (!(swordCharge < MAX_SHURIKEN_MODE_ON) && !showChargedMsg)
                        {
                            showChargedMsg = true;
                            textChargedMsgTimer = 0;
                            textChargedTransform.gameObject.active = true;
                            textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                        }

                        // Super shuriken damage starts its own 8-second clock on the first frame
                        // this branch sees it, then reverts to normal damage. Leaving shuriken
                        // mode earlier also reverts it.
                        if (superShurikenTimer == -1.0f && shurikenDamage == SUPER_SHURIKEN_DMG)
                            superShurikenTimer = 0;
                        if (!(superShurikenTimer < 0))
                        {
                            superShurikenTimer += deltaTime;
                            if (!(superShurikenTimer < SUPER_SHURIKEN_TTL))
                            {
                                superShurikenTimer = -1.0f;
                                shurikenDamage = SHURIKEN_DMG;
                            }
                        }

                        howToIndex = 4;
                        if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                        {
                            LoopHandler.needHowToPlayPause = true;
                            LoopHandler.howToTextsNeededList[howToIndex] = 1;
                            PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                        }
                    }
                    else
                        if (!shurikenModeOn && !tigerModeOn)
                        {
                            // Sword mode: charge drains only while the slicer is enabled and its
                            // state is not IDLE. lastSwordCharge keeps the value from before this
                            // frame's drain.
                            if (FingerHandler.isSlicerEnabled)
                            {
                                lastSwordCharge = swordCharge;
                                if (FingerHandler.slicerState != FingerHandler.IDLE)
                                    if (swordDamage == SWORD_DMG)
                                        swordCharge -= deltaTime * SWORD_CONSUMPTION;
                                    else
                                        swordCharge -= deltaTime * SWORD_CONSUMPTION * 0.5f;
                            }

                            // An empty sword switches to shuriken mode. The charge is clamped to
                            // the floor, the arm is shown, the charged-message flag is re-armed,
                            // and any super sword damage ends at once.
                            if (!(swordCharge > MIN_SWORD_CHARGE))
                            {
                                showChargedMsg = false;
                                swordCharge = MIN_SWORD_CHARGE;
                                shurikenModeOn = true;
                                armRenderer.enabled = true;
                                if (superSwordTimer != -1.0f)
                                {
                                    superSwordTimer = -1.0f;
                                    swordDamage = SWORD_DMG;
                                }
                            }

                            // Super sword damage lasts SUPER_SWORD_TTL from the first frame this
                            // branch sees it.
                            if (superSwordTimer == -1.0f && swordDamage == SUPER_SWORD_DMG)
                                superSwordTimer = 0;
                            if (!(superSwordTimer < 0))
                            {
                                superSwordTimer += deltaTime;
                                if (!(superSwordTimer < SUPER_SWORD_TTL))
                                {
                                    superSwordTimer = -1.0f;
                                    swordDamage = SWORD_DMG;
                                }
                            }
                        }

                    // Tiger mode has three phases, keyed on tigerTimer. The first frame clears the
                    // other modes, after 0.15 s the hero is rebuilt as the tiger once, and from
                    // then on tiger charge drains until tiger mode ends.
                    if (tigerModeOn)
                    {
                        // First tiger frame: stops shurikens, hides the charged text and the aura,
                        // clears any damage tint and refills the sword. As a result, the hero
                        // returns to sword mode with full charge when tiger mode ends.
                        if (tigerTimer == 0)
                        {
                            shurikenModeOn = false;
                            shurikenTimer = 0;
                            armRenderer.enabled = false;
                            animateTimer2 = 0;
                            currentFrame2 = 1;
                            animSpeed2 = ARM_ANIM_SHURIKEN_SPEED;
                            armAnimDone = false;
                            showChargedMsg = false;
                            textChargedMsgTimer = -1.0f;
                            textChargedTransform.gameObject.active = false;
                            isPlayerDamaged = false;
                            playerDamagedTimer = 0;
                            playerRenderer.material.color = Color.white;
                            armRenderer.material.color = Color.white;
                            auraRenderer.enabled = false;
                            tintColor.a = 0;
                            auraRenderer.material.SetColor("_TintColor", tintColor);
                            swordCharge = 1.0f;
                            lastSwordCharge = MIN_SWORD_CHARGE;
                        }

                        tigerTimer += deltaTime;
                        if (!(tigerTimer < 0.15f))
                        {
                            Transform effectCloneObj = null;
                            // The body texture doubles as the "not yet transformed" flag, so this
                            // setup runs only once per tiger session.
                            if (playerRenderer.material.mainTexture == ranTex)
                            {
                                tigerCharge = 1.0f;
                                lastTigerCharge = MIN_SWORD_CHARGE;
                                playerRenderer.material.mainTexture = tigerTex;
                                // The tiger is drawn at scale 12 instead of 5.8, upright, 0.05
                                // closer to the camera than the runner's position. The checkpoint
                                // text is moved and halved to fit, and tiger exit doubles it back.
                                playerTransform.localScale = new Vector3(12f, 12f, 12f);
                                position = playerTransform.position;
                                position.x = CameraHandler.camCurrentXPos - DIST_FROM_CAM_X + 0.05f;
                                playerTransform.position = position;
                                playerTransform.localEulerAngles = new Vector3(0, 180, 0);
                                textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                                textCheckpointTransform.localEulerAngles = playerTransform.localEulerAngles;
                                position = textCheckpointTransform.localPosition;
                                position.x = -0.0035f;
                                position.y = 0.008f;
                                textCheckpointTransform.localPosition = position;
                                textCheckpointTransform.localScale = textCheckpointTransform.localScale * 0.5f;
                                // Recomputed with the new scale, so a grounded tiger is lifted to
                                // stand on the same platform top.
                                playerYPosOnPlatform = ((-playerPlatformCollider.center.y + playerPlatformCollider.extents.y) * playerTransform.localScale.y) + currentPlatformTransform.position.y + ((currentPlatformCollider.center.y + currentPlatformCollider.extents.y) * currentPlatformTransform.localScale.y);
                                if (jumpState == NONE)
                                {
                                    position = playerTransform.position;
                                    position.y = playerYPosOnPlatform;
                                    playerTransform.position = position;
                                }

                                // Collider sizes shrink in local units to offset the larger scale.
                                // With the exit values, the box goes from 0.019 × 0.015 at scale
                                // 5.8 (about 0.110 × 0.087 world units) to 0.0095 × 0.0075 at
                                // scale 12 (0.114 × 0.090). The sphere radius goes from 0.0058 ×
                                // 5.8 ≈ 0.034 to 0.0029 × 12 ≈ 0.035.
                                position = playerPlatformCollider.center;
                                position.y = -0.00875f;
                                playerPlatformCollider.center = position;
                                position = playerPlatformCollider.size;
                                position.x = 0.0095f;
                                position.y = 0.0075f;
                                playerPlatformCollider.size = position;
                                position = playerCollider.center;
                                position.x = -0.0035f;
                                position.y = -0.005f;
                                playerCollider.center = position;
                                playerCollider.radius = 0.0029f;
                                tigerCollider.enabled = true;
                                animateTimer = 0;
                                currentFrame = 1;
                                animSpeed = PLAYER_ANIM_RUN_SPEED;
                                effectCloneObj = (Transform)Instantiate(vanishEffectPrefab, playerTransform.position, vanishEffectPrefab.rotation);
                                position = effectCloneObj.position;
                                position.z = StageHandler.STAGE_Z_POS;
                                effectCloneObj.position = position;
                                effectCloneObj.parent = playerTransform.parent;
                                AudioManager.PlaySoundFX(AudioManager.TIGER_GROWL);
                                howToIndex = 5;
                                if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                                {
                                    LoopHandler.needHowToPlayPause = true;
                                    LoopHandler.howToTextsNeededList[howToIndex] = 1;
                                    PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                                }

                                howToIndex = 6;
                                if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                                {
                                    LoopHandler.needHowToPlayPause = true;
                                    LoopHandler.howToTextsNeededList[howToIndex] = 1;
                                    PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                                }
                            }

                            // Tiger charge drains every frame after the delay, taking about 9.9 s
                            // from full to the floor.
                            lastTigerCharge = tigerCharge;
                            tigerCharge -= deltaTime * TIGER_CONSUMPTION;
                            // Tiger mode ends when the charge hits the floor or the tiger has
                            // dropped out of view. The reverse setup restores the runner texture,
                            // scale, tilt, text layout and colliders, resets
                            // BonusGeneratorHandler.luckyCatTimer and starts the post-tiger
                            // window.
                            if (tigerCharge <= MIN_SWORD_CHARGE || tigerOutOfScreen)
                            {
                                tigerModeOn = false;
                                tigerTimer = 0;
                                BonusGeneratorHandler.luckyCatTimer = 0;
                                isPostTigerMode = true;
                                tigerCharge = MIN_SWORD_CHARGE;
                                playerRenderer.material.mainTexture = ranTex;
                                playerTransform.localScale = new Vector3(5.8f, 5.8f, 5.8f);
                                position = playerTransform.position;
                                position.x = CameraHandler.camCurrentXPos - DIST_FROM_CAM_X;
                                playerTransform.position = position;
                                isPlayerDamaged = false;
                                playerDamagedTimer = 0;
                                playerRenderer.material.color = Color.white;
                                armRenderer.material.color = Color.white;
                                playerTransform.localEulerAngles = new Vector3(0, 180, 15);
                                textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                                textCheckpointTransform.localEulerAngles = playerTransform.localEulerAngles;
                                position = textCheckpointTransform.localPosition;
                                position.x = 0;
                                position.y = 0.0195f;
                                textCheckpointTransform.localPosition = position;
                                textCheckpointTransform.localScale = textCheckpointTransform.localScale * 2f;
                                playerYPosOnPlatform = ((-playerPlatformCollider.center.y + playerPlatformCollider.extents.y) * playerTransform.localScale.y) + currentPlatformTransform.position.y + ((currentPlatformCollider.center.y + currentPlatformCollider.extents.y) * currentPlatformTransform.localScale.y);
                                // A grounded hero is snapped to the recomputed platform height. A
                                // tiger that left the screen is lifted by PLAYER_RESPAWN_Y
                                // instead, and later in this same LIVE pass it is queued for a
                                // forced jump.
                                if (jumpState == NONE && !tigerOutOfScreen)
                                {
                                    position = playerTransform.position;
                                    position.y = playerYPosOnPlatform;
                                    playerTransform.position = position;
                                }
                                else
                                    if (tigerOutOfScreen)
                                    {
                                        position = playerTransform.position;
                                        position.y = playerTransform.position.y + PLAYER_RESPAWN_Y;
                                        playerTransform.position = position;
                                    }

                                position = playerPlatformCollider.center;
                                position.y = -0.005f;
                                playerPlatformCollider.center = position;
                                position = playerPlatformCollider.size;
                                position.x = 0.019f;
                                position.y = 0.015f;
                                playerPlatformCollider.size = position;
                                position = playerCollider.center;
                                position.x = -0.002f;
                                position.y = 0;
                                playerCollider.center = position;
                                playerCollider.radius = 0.0058f;
                                tigerCollider.enabled = false;
                                animateTimer = 0;
                                currentFrame = 1;
                                animSpeed = PLAYER_ANIM_RUN_SPEED;
                                effectCloneObj = (Transform)Instantiate(vanishEffectPrefab, playerTransform.position, vanishEffectPrefab.rotation);
                                position = effectCloneObj.position;
                                position.z = StageHandler.STAGE_Z_POS;
                                effectCloneObj.position = position;
                                effectCloneObj.parent = playerTransform.parent;
                            }

                            // The run sound is requested on every grounded frame after the
                            // transformation delay.
                            if (jumpState == NONE)
                                AudioManager.PlaySoundFX(AudioManager.TIGER_RUN);
                        }
                    }
                    else
                        if (isPostTigerMode)
                        {
                            // Post-tiger window: on its first frame the charged text appears if
                            // the refilled sword is at least 0.4. The window closes after 1.5 s
                            // and returns tigerTimer to 0 for the next tiger session.
                            if (tigerTimer == 0 && !(swordCharge < MAX_SHURIKEN_MODE_ON) && !showChargedMsg)
                            {
                                showChargedMsg = true;
                                textChargedMsgTimer = 0;
                                textChargedTransform.gameObject.active = true;
                                textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                            }

                            tigerTimer += deltaTime;
                            if (!(tigerTimer < (DAMAGED_TTL + 0.5f)))
                            {
                                isPostTigerMode = false;
                                tigerTimer = 0;
                            }
                        }

                    // The charged text hides itself MSG_TTL (2 s) after being shown.
                    if (!(textChargedMsgTimer < 0))
                    {
                        textChargedMsgTimer += deltaTime;
                        if (!(textChargedMsgTimer < MSG_TTL))
                        {
                            textChargedMsgTimer = -1.0f;
                            textChargedTransform.gameObject.active = false;
                        }
                    }

                    // Consumes the checkpoint request and aligns the text with the hero's current
                    // tilt.
                    if (showCheckpointMsg)
                    {
                        showCheckpointMsg = false;
                        textCheckpointMsgTimer = 0;
                        textCheckpointTransform.gameObject.active = true;
                        textCheckpointTransform.localEulerAngles = playerTransform.localEulerAngles;
                    }

                    if (!(textCheckpointMsgTimer < 0))
                    {
                        textCheckpointMsgTimer += deltaTime;
                        if (!(textCheckpointMsgTimer < MSG_TTL))
                        {
                            textCheckpointMsgTimer = -1.0f;
                            textCheckpointTransform.gameObject.active = false;
                        }
                    }

                    // The aura fades in at 2 alpha per second, which takes 0.5 s from 0 to 1. It
                    // shows while the slicer is enabled or the charged message is up; otherwise it
                    // fades out at the same rate. The renderer is switched on only when starting
                    // from alpha 0, and off in the step that fades it to 0.
                    if (FingerHandler.isSlicerEnabled || !(textChargedMsgTimer < 0))
                    {
                        if (!(tintColor.a >= 1.0f))
                        {
                            if (tintColor.a == 0)
                                auraRenderer.enabled = true;
                            tintColor.a += deltaTime * 2;
                            if (!(tintColor.a < 1.0f))
                                tintColor.a = 1.0f;
                            auraRenderer.material.SetColor("_TintColor", tintColor);
                        }
                    }
                    else
                        if (!(tintColor.a <= 0))
                    {
                        tintColor.a -= deltaTime * 2;
                        if (!(tintColor.a > 0))
                        {
                            tintColor.a = 0;
                            auraRenderer.enabled = false;
                        }
                        auraRenderer.material.SetColor("_TintColor", tintColor);
                    }

                    // The tint is applied only while the material is still white, so it is set
                    // once per hit. After DAMAGED_TTL (1 s) both sprites return to white.
                    if (isPlayerDamaged)
                    {
                        playerDamagedTimer += deltaTime;
                        if (playerRenderer.material.color == Color.white)
                        {
                            playerRenderer.material.color = new Color(1.0f, 0.15f, 0, 1.0f);
                            armRenderer.material.color = new Color(1.0f, 0.15f, 0, 1.0f);
                        }

                        if (!(playerDamagedTimer < DAMAGED_TTL))
                        {
                            isPlayerDamaged = false;
                            playerDamagedTimer = 0;
                            playerRenderer.material.color = Color.white;
                            armRenderer.material.color = Color.white;
                        }
                    }

                    // After a tiger leaves the screen, the hero is put in a standing state with a
                    // jump already requested, so the next frame launches it from where the lift
                    // placed it. Otherwise the jump input is simply cleared.
                    if (!tigerOutOfScreen)
                        jumpRequest = false;
                    else
                    {
                        tigerOutOfScreen = false;
                        jumpRequest = true;
                        jumpState = NONE;
                        jumpCount = 0;
                        acceleration = 0;
                        animSpeed = PLAYER_ANIM_RUN_SPEED;
                    }

                    // Footing is checked by x alone. On a normal platform the hero must be within
                    // its edges. On a ghost tile either the current or the previous platform's
                    // span counts, so crossing between them keeps footing.
                    if (!isPlayerOnGhostTile)
                    {
                        if (!(playerTransform.position.x < currentPlatformXLimitA) && !(playerTransform.position.x > currentPlatformXLimitB))
                            isPlayerOnPlatform = true;
                        else
                            isPlayerOnPlatform = false;
                    }
                    else
                        if (!(playerTransform.position.x < currentPlatformXLimitA) && playerTransform.position.x <= currentPlatformXLimitB || !(playerTransform.position.x < lastPlatformXLimitA) && !(playerTransform.position.x > lastPlatformXLimitB))
                        isPlayerOnPlatform = true;
                        else
                            isPlayerOnPlatform = false;
                    // The hero advances at full camera speed, which holds constant the gap set in
                    // BORN.
                    position = playerTransform.position;
                    position.x = playerTransform.position.x + CameraHandler.camSpeed * deltaTime;
                    playerTransform.position = position;
                    playerCurrentYPos = playerTransform.position.y;
                }
            }
            else
                if (playerState == DEAD)
                {
                    // DEAD: the first frame is recognised by a material that is still plain white.
                    // It tints a damaged hero, hides the aura and spawns a vanish effect; a hero
                    // already tinted or faded skips this block.
                    if (playerRenderer.material.color == Color.white)
                    {
                        if (isPlayerDamaged)
                        {
                            playerRenderer.material.color = new Color(1.0f, 0.15f, 0, 1.0f);
                            armRenderer.material.color = new Color(1.0f, 0.15f, 0, 1.0f);
                        }

                        auraRenderer.enabled = false;
                        Transform effectCloneObj = (Transform)Instantiate(vanishEffectPrefab, playerTransform.position, vanishEffectPrefab.rotation);
                        position = effectCloneObj.position;
                        position.z = StageHandler.STAGE_Z_POS;
                        effectCloneObj.position = position;
                        effectCloneObj.parent = playerTransform.parent;
                    }

                    // Both sprites lose one alpha unit per second, so a fade from 1 takes 1 s.
                    // Once the body is fully transparent the hero becomes ZOMBIE and both texts
                    // are hidden.
                    Color color = playerRenderer.material.color;
                    color.a = playerRenderer.material.color.a - deltaTime;
                    playerRenderer.material.color = color;
                    color = armRenderer.material.color;
                    color.a = armRenderer.material.color.a - deltaTime;
                    armRenderer.material.color = color;
                    if (!(playerRenderer.material.color.a > 0))
                    {
                        playerState = ZOMBIE;
                        textCharged.transform.gameObject.active = false;
                        textCheckpoint.transform.gameObject.active = false;
                    }
                }
    }

    /// <summary>
    /// Handles contact with the platform and ghost-tile layers while the hero is not DEAD or
    /// ZOMBIE. A newly met platform is classified by its left edge against the current and previous
    /// platforms, then the standing height and footing are recomputed. After that, any such contact
    /// while descending or falling with footing lands the hero.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (playerState != DEAD && playerState != ZOMBIE)
        {
            int layer = other.gameObject.layer;
            if (layer == StageHandler.PLATFORMS || layer == StageHandler.GHOST_TILES)
            {
                // Only colliders that are neither the current nor the previous platform change the
                // tracking. Touching a known one again skips straight to the landing check, using
                // the stored values.
                if (currentPlatformCollider == null || other != currentPlatformCollider && other != lastPlatformCollider)
                {
                    // The first platform ever touched starts the BORN slide.
                    if (playerState == NONE)
                        playerState = BORN;
                    if (layer == StageHandler.GHOST_TILES)
                        isPlayerOnGhostTile = true;
                    else
                        isPlayerOnGhostTile = false;
                    Transform platformTransform = other.transform;
                    BoxCollider boxCollider = (BoxCollider)other;
                    // World x span from the platform's position and its collider half-width, both
                    // scaled. Example: position 4, extents.x 0.5 and scale.x 2 give a span of 3 to
                    // 5.
                    float limitA = platformTransform.position.x - boxCollider.extents.x * platformTransform.localScale.x;
                    float limitB = platformTransform.position.x + boxCollider.extents.x * platformTransform.localScale.x;
                    bool isFirstPlatform = false;
                    // A platform starting at or to the right of the current one becomes current,
                    // and the old current becomes previous; a currentPlatformXLimitA of 0 means
                    // nothing is tracked yet. Example: with current 1..3 and a new platform 3..5,
                    // current becomes 3..5 and previous becomes 1..3.
                    if (!(limitA < currentPlatformXLimitA) && currentPlatformXLimitA != 0)
                    {
                        lastPlatformTransform = currentPlatformTransform;
                        lastPlatformCollider = currentPlatformCollider;
                        lastPlatformXLimitA = currentPlatformXLimitA;
                        lastPlatformXLimitB = currentPlatformXLimitB;
                        currentPlatformTransform = platformTransform;
                        currentPlatformCollider = boxCollider;
                        currentPlatformXLimitA = limitA;
                        currentPlatformXLimitB = limitB;
                        // The platform that just dropped out of tracking has its parent tagged and
                        // its collider object destroyed after CAM_DEALLOC_TTL. This is skipped
                        // when the new contact is a ghost tile, because ghost-tile footing still
                        // uses the previous span.
                        if (lastPlatformCollider != null && !isPlayerOnGhostTile)
                        {
                            lastPlatformCollider.transform.parent.tag = "need_destroy";
                            Destroy(lastPlatformCollider.gameObject, CameraHandler.CAM_DEALLOC_TTL);
                        }
                    }
                    else
                        if (!(limitA < lastPlatformXLimitA) && currentPlatformXLimitA != 0)
                    {
                        // A platform lying between the previous and current ones replaces the
                        // previous one.
                        lastPlatformTransform = platformTransform;
                        lastPlatformCollider = boxCollider;
                        lastPlatformXLimitA = limitA;
                        lastPlatformXLimitB = limitB;
                    }
                    else
                        if (!(limitA < lastPlatformXLimitA) || !(currentPlatformXLimitA != 0))
                    {
                        // Reached only when nothing is tracked yet. The first platform becomes
                        // both current and previous, and footing is granted at once.
                        if (currentPlatformXLimitA == 0)
                        {
                            isFirstPlatform = true;
                            currentPlatformTransform = platformTransform;
                            currentPlatformCollider = boxCollider;
                            currentPlatformXLimitA = limitA;
                            currentPlatformXLimitB = limitB;
                            lastPlatformTransform = currentPlatformTransform;
                            lastPlatformCollider = currentPlatformCollider;
                            lastPlatformXLimitA = currentPlatformXLimitA;
                            lastPlatformXLimitB = currentPlatformXLimitB;
                        }
                    }
                    else
                        if (lastPlatformXLimitA == currentPlatformXLimitA)
                    {
                        // A platform to the left of the previous one replaces it only while
                        // current and previous are still the same platform, as right after the
                        // first contact; otherwise it does not change the tracking.
                        lastPlatformTransform = platformTransform;
                        lastPlatformCollider = boxCollider;
                        lastPlatformXLimitA = limitA;
                        lastPlatformXLimitB = limitB;
                    }

                    // Standing height = the hero's scaled foot offset + the platform's y + the
                    // scaled distance from the platform's origin to its collider top. Example: a
                    // foot offset of 0.0725 and a platform at y 1.0 whose collider top is 0.1
                    // above its origin give 1.1725.
                    playerYPosOnPlatform = ((-playerPlatformCollider.center.y + playerPlatformCollider.extents.y) * playerTransform.localScale.y) + currentPlatformTransform.position.y + ((currentPlatformCollider.center.y + currentPlatformCollider.extents.y) * currentPlatformTransform.localScale.y);
                    // Footing uses the same x-span rules as the LIVE branch.
                    if (!isPlayerOnGhostTile && !isFirstPlatform)
                    {
                        if (!(playerTransform.position.x < currentPlatformXLimitA) && !(playerTransform.position.x > currentPlatformXLimitB))
                            isPlayerOnPlatform = true;
                        else
                            isPlayerOnPlatform = false;
                    }
                    else
                        if (isPlayerOnGhostTile && !isFirstPlatform)
                        {
                            if (!(playerTransform.position.x < currentPlatformXLimitA) && playerTransform.position.x <= currentPlatformXLimitB || !(playerTransform.position.x < lastPlatformXLimitA) && !(playerTransform.position.x > lastPlatformXLimitB))
                                isPlayerOnPlatform = true;
                            else
                                isPlayerOnPlatform = false;
                        }
                        else
                            isPlayerOnPlatform = true;
                }

                // Landing requires footing and downward motion, so a rising hero passes through.
                int howToIndex = -1;
                if (isPlayerOnPlatform)
                    if (jumpState == JUMP_DW || jumpState == FALLING)
                        if (isPlayerOnGhostTile)
                    {
                        // For ghost tiles, a landing counts only if the last jump peaked above the
                        // tile top, after subtracting the foot offset. A plain fall always lands.
                        // This lets the hero jump up through a ghost tile from below. The
                        // recorded apex itself is left as it is for the next contact.
                        float jumpMaxFeetY = playerLastJumpMaxYPos - (-playerPlatformCollider.center.y + playerPlatformCollider.extents.y) * playerTransform.localScale.y;
                        float platformTopY = currentPlatformTransform.position.y + ((currentPlatformCollider.center.y + currentPlatformCollider.extents.y) * currentPlatformTransform.localScale.y);
                        if (jumpMaxFeetY >= platformTopY || jumpState == FALLING)
                        {
                            // Landing after a jump beyond the second spends one extra jump, and
                            // once none remain the jump limit returns to 2. Example: with
                            // MAX_JUMPS_COUNT 3 and extraJumpCount 1, a triple jump and landing
                            // leaves 0 extras and a limit of 2.
                            if (jumpCount > 2 && extraJumpCount > 0)
                                extraJumpCount--;
                            if (extraJumpCount == 0)
                                MAX_JUMPS_COUNT = 2;
                            jumpState = NONE;
                            jumpCount = 0;
                            acceleration = 0;
                            animSpeed = PLAYER_ANIM_RUN_SPEED;
                            Vector3 position = playerTransform.position;
                            position.y = playerYPosOnPlatform;
                            playerTransform.position = position;
                            playerCurrentYPos = playerYPosOnPlatform;
                            // Landing levels the tilt to 15 degrees for the runner or 0 for the
                            // tiger, and any visible text follows.
                            if (!tigerModeOn)
                                playerTransform.localEulerAngles = new Vector3(0, 180, 15);
                            else
                                playerTransform.localEulerAngles = new Vector3(0, 180, 0);
                            if (textCharged.transform.gameObject.active)
                                textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                            if (textCheckpoint.transform.gameObject.active)
                                textCheckpointTransform.localEulerAngles = playerTransform.localEulerAngles;
                            // Tip 14 is tied to the first ghost-tile landing, and tip 0 below to
                            // the first ordinary landing.
                            howToIndex = 14;
                            if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                            {
                                LoopHandler.needHowToPlayPause = true;
                                LoopHandler.howToTextsNeededList[howToIndex] = 1;
                                PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                            }
                        }
                    }
                    else
                    {
                        // Ordinary platforms land any descending or falling hero that has footing,
                        // whatever the jump height.
                        if (jumpCount > 2 && extraJumpCount > 0)
                            extraJumpCount--;
                        if (extraJumpCount == 0)
                            MAX_JUMPS_COUNT = 2;
                        jumpState = NONE;
                        jumpCount = 0;
                        acceleration = 0;
                        animSpeed = PLAYER_ANIM_RUN_SPEED;
                        Vector3 position = playerTransform.position;
                        position.y = playerYPosOnPlatform;
                        playerTransform.position = position;
                        playerCurrentYPos = playerYPosOnPlatform;
                        if (!tigerModeOn)
                            playerTransform.localEulerAngles = new Vector3(0, 180, 15);
                        else
                            playerTransform.localEulerAngles = new Vector3(0, 180, 0);
                        if (textCharged.transform.gameObject.active)
                            textChargedTransform.localEulerAngles = playerTransform.localEulerAngles;
                        if (textCheckpoint.transform.gameObject.active)
                            textCheckpointTransform.localEulerAngles = playerTransform.localEulerAngles;
                        howToIndex = 0;
                        if (LoopHandler.enableHowToPlay != 0 && LoopHandler.howToTextsNeededList[howToIndex] == 0)
                        {
                            LoopHandler.needHowToPlayPause = true;
                            LoopHandler.howToTextsNeededList[howToIndex] = 1;
                            PlayerPrefs.SetInt(("howTo" + howToIndex) + "-show", LoopHandler.howToTextsNeededList[howToIndex]);
                        }
                    }
            }
        }
    }

    /// <summary>
    /// Marks that the hero has been on screen at least once; OnBecameInvisible ignores leaving view
    /// before that. The flag is only ever set here, never cleared.
    /// </summary>
    public virtual void OnBecameVisible() 
    {
        if (!isPlayerVisible)
            isPlayerVisible = true;
    }

    /// <summary>
    /// Written as a coroutine so it can wait. A LIVE runner leaving view at or below the camera's y
    /// dies if it is still unseen 0.5 s later: it becomes ZOMBIE directly, without the DEAD fade,
    /// and plays the hit sound. In tiger mode the same exit only flags the tiger for the respawn
    /// that Update performs. Leaving view above the camera does nothing.
    /// </summary>
    public virtual IEnumerator OnBecameInvisible() 
    {
        if (playerState == LIVE && isPlayerVisible && !tigerModeOn)
            if (!(playerTransform.position.y > CameraHandler.camCurrentYPos))
            {
                yield return new WaitForSeconds(0.5f);
                if (playerRenderer.isVisible)
                    yield break;
                playerState = ZOMBIE;
                AudioManager.PlaySoundFX(AudioManager.PLAYER_HIT);
                yield break;
            }
        if (playerState == LIVE && isPlayerVisible && tigerModeOn)
            if (!(playerTransform.position.y > CameraHandler.camCurrentYPos))
                tigerOutOfScreen = true;
    }

    /// <summary>
    /// Time since the last shuriken throw, keeping the remainder between throws.
    /// </summary>
    private float shurikenTimer;
    /// <summary>
    /// Clock for both tiger mode and the post-tiger window. A value of 0 marks the first frame of
    /// either, which is why both blocks reset it to 0 when they finish.
    /// </summary>
    private float tigerTimer;
    /// <summary>
    /// Super damage clocks: -1.0 means not timing, and values from 0 upward count while super
    /// damage is active.
    /// </summary>
    private float superSwordTimer;
    private float superShurikenTimer;
    private float playerDamagedTimer;
    /// <summary>
    /// Message clocks: -1.0 means hidden, and 0 or more counts toward MSG_TTL.
    /// </summary>
    private float textCheckpointMsgTimer;
    private float textChargedMsgTimer;
    /// <summary>
    /// Keeps the charged message from restarting every frame while the charge stays at or above
    /// 0.4.
    /// </summary>
    private bool showChargedMsg;
    /// <summary>
    /// Set by OnBecameInvisible in tiger mode. Update uses it once to end tiger mode and once to
    /// force a jump, clearing it in the same LIVE pass.
    /// </summary>
    private bool tigerOutOfScreen;
    /// <summary>
    /// The y at the apex of the most recent jump, or -1 before any jump; only the ghost-tile
    /// landing check reads it.
    /// </summary>
    private float playerLastJumpMaxYPos;
    /// <summary>
    /// World x edges of the current and previous platforms; a currentPlatformXLimitA of 0 means
    /// none is tracked.
    /// </summary>
    private float currentPlatformXLimitA;
    private float currentPlatformXLimitB;
    private float lastPlatformXLimitA;
    private float lastPlatformXLimitB;
    /// <summary>
    /// Layer of the most recent newly tracked contact, which selects the footing rule.
    /// </summary>
    private bool isPlayerOnGhostTile;
    private bool isPlayerOnPlatform;
    private bool isPlayerVisible;
    /// <summary>
    /// Frame timing for the body (unsuffixed fields) and the arm (fields ending in 2); the
    /// animSpeed values are seconds per frame.
    /// </summary>
    private float animateTimer;
    private float animateTimer2;
    private float animSpeed;
    private float animSpeed2;
    private int currentFrame;
    private int currentFrame2;
    private int framesCount;
    private int framesCount2;
    /// <summary>
    /// Direction of the arm ping-pong: false counts up, true counts down.
    /// </summary>
    private bool armAnimDone;
    /// <summary>
    /// Share of camera speed used during BORN.
    /// </summary>
    private float slowDwFactor;
    /// <summary>
    /// Aura tint colour; only its alpha changes after construction.
    /// </summary>
    private Color tintColor;
    public TextMesh textCharged;
    public TextMesh textCheckpoint;
    public MeshFilter playerMeshFilter;
    /// <summary>
    /// The sphere is resized for the tiger, and tigerCollider is enabled only between tiger entry
    /// and exit.
    /// </summary>
    public SphereCollider playerCollider;
    public SphereCollider tigerCollider;
    public MeshFilter armMeshFilter;
    public Renderer auraRenderer;
    private Mesh playerMesh;
    private Transform playerTransform;
    private Renderer playerRenderer;
    private Rigidbody playerRigidbody;
    /// <summary>
    /// The hero's own box collider. Its bottom defines the foot offset used for standing height and
    /// jump effects, and it is resized in tiger mode.
    /// </summary>
    private BoxCollider playerPlatformCollider;
    private Mesh armMesh;
    private Renderer armRenderer;
    private Transform textChargedTransform;
    private Transform textCheckpointTransform;
    /// <summary>
    /// The currently and previously tracked platforms; both may point to the same platform right
    /// after the first contact.
    /// </summary>
    private Transform currentPlatformTransform;
    private BoxCollider currentPlatformCollider;
    private Transform lastPlatformTransform;
    private BoxCollider lastPlatformCollider;
    /// <summary>
    /// ranTex is the runner texture and also the test for whether the tiger transformation has
    /// happened.
    /// </summary>
    public Texture2D ranTex;
    public Texture2D tigerTex;
    public Transform shurikenPrefab;
    public Transform jumpEffectPrefab;
    public Transform leavesEffectPrefab;
    public Transform vanishEffectPrefab;
}
