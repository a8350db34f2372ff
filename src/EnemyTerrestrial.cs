/*
 * Runs one ground-based enemy in a side-scrolling stage. Awake picks hit points, horizontal speed
 * and sprite frames from enemyType. Update is skipped while paused; otherwise it moves the enemy
 * up or down according to jumpState. Live enemies then also handle jump requests, platform bounds,
 * horizontal drift, the damage tint and UV frame stepping, while dead ones fade out and are
 * deactivated. OnTriggerEnter records the current and last platform spans that Update reads, snaps
 * landings onto a platform top, and applies shuriken, bomb, player and tiger contacts.
 * OnBecameVisible sets BORN, which Update turns into LIVE one frame later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemyTerrestrial : MonoBehaviour
{
	// CONSTS -------------------------------------------------------------
	
	// state
	public static int BORN = 0;
	/// <summary>
	/// NONE is reused as the standing value of jumpState and as the "no animation" sentinel tested
	/// against framesCount.
	/// </summary>
	public static int NONE = -1;
	public static int LIVE = 1;
	public static int DEAD = 2;
	
	// jump state
	public static int JUMP_UP = 0;
	/// <summary>
	/// jumpState starts at FALLING and becomes NONE only when OnTriggerEnter lands the enemy on a
	/// platform.
	/// </summary>
	public static int JUMP_DW = 1;
	public static int FALLING = 2;
	
	// type
	public static int ENEMY_T1 = 0;
	public static int ENEMY_T2 = 1;
	public static int ENEMY_T3 = 2;
	public static int ENEMY_T4 = 3;
	
	// life points
	public static float ENEMY_T1_HP = 1;
	/// <summary>
	/// Hit points are floats but are cast to int when stored in enemyLifePoints, so fractional
	/// values would be truncated.
	/// </summary>
	public static float ENEMY_T2_HP = 2;
	public static float ENEMY_T3_HP = 4;
	public static float ENEMY_T4_HP = 6;
	
	// speed
	public static float NORMAL_SPEED_T1	= 0.175f;
	/// <summary>
	/// Speeds are world units per second: Update subtracts speed * deltaTime from x, so at 60 fps
	/// T1 moves about 0.0029 per frame.
	/// </summary>
	public static float NORMAL_SPEED_T2	= 0.15f;
	public static float NORMAL_SPEED_T3	= 0.30f;
	public static float NORMAL_SPEED_T4	= 0.1f;
	
	// score points
	public static int ENEMY_T1_SCORE = 2;
	/// <summary>
	/// Looked up by AddScore and passed to ScoreHandler.ComputeScore.
	/// </summary>
	public static int ENEMY_T2_SCORE = 3;
	public static int ENEMY_T3_SCORE = 5;
	public static int ENEMY_T4_SCORE = 10;
	
	// timers
	public static float DAMAGED_TTL = 0.1f;
	
	// attributes
	public static float FALL_FACTOR	= 0.85f;
	
	// animation
	public static float ENEMY_T1_ANIM_RUN_SPEED = 0.047f;
	/// <summary>
	/// Animation speeds are seconds per frame, compared against animateTimer. T1 at 0.047 s over 8
	/// frames cycles in about 0.38 s. Frame counts must stay within the switch in Update: T2 uses
	/// only the 4-frame sheet, the others the 8-frame sheet.
	/// </summary>
	public static float ENEMY_T1_ANIM_FALL_SPEED = 0.071f;
	public static int ENEMY_T1_FRAMES_COUNT = 8;
	public static float ENEMY_T2_ANIM_JUMP_SPEED = 0.05f;
	public static int ENEMY_T2_FRAMES_COUNT = 4;
	public static float ENEMY_T3_ANIM_RUN_SPEED = 0.055f;
	public static float ENEMY_T3_ANIM_FALL_SPEED = 0.071f;
	public static int ENEMY_T3_FRAMES_COUNT = 6;
	public static float ENEMY_T4_ANIM_WALK_SPEED = 0.1f;
	public static int ENEMY_T4_FRAMES_COUNT = 6;
	
	// enemy type
	public int enemyType = ENEMY_T1;
	
	// enemy state
	private int enemyState = NONE;
	
	// life points
	private int enemyLifePoints = (int) ENEMY_T1_HP;
	
	// enemy jump state
	private int jumpState	= FALLING;
	
	// jump count for dbljump
	private bool jumpRequest = false;
	/// <summary>
	/// Reset to 0 on every landing; the jump gate in Update allows at most two jumps before that.
	/// </summary>
	private int jumpCount = 0;
	
	// enemy platform stuff
	private float enemyYPosOnPlatform;
	private bool isEnemyOnPlatform = false;
	/// <summary>
	/// When true, the on-platform test accepts either the current or the last platform span.
	/// </summary>
	private bool isEnemyOnGhostTile = false;
	private bool isEnemyAbleToJump = false;
	
	// damaged timer
	private bool isEnemyDamaged = false;
	/// <summary>
	/// Counts up to DAMAGED_TTL while isEnemyDamaged is set, then both are cleared.
	/// </summary>
	private float enemyDamagedTimer;
	
	// enemy T2 platform stuff
	private bool enemyAnimDone = false;
	
	// enemy jump stuff
	private float enemyLastJumpMaxYPos = 0;
	
	// to check if enemy is on a platform
	private float currentPlatformXLimitA = 0;
	/// <summary>
	/// World-space left (A) and right (B) x edges. OnTriggerEnter treats a current A of exactly 0
	/// as "no platform recorded yet".
	/// </summary>
	private float currentPlatformXLimitB = 0;
	private float lastPlatformXLimitA = 0;
	private float lastPlatformXLimitB = 0;
	
	// for enemy T4 walking path
	private float currentWalkingXLimitA = 0;
	/// <summary>
	/// T4 patrol bounds: the platform span shrunk on each side by the enemy's collider half-width,
	/// so it turns before its body leaves the edge.
	/// </summary>
	private float currentWalkingXLimitB = 0;
	
	// animation stuff
	private float animateTimer = 0.0f;
	private float animSpeed;
	/// <summary>
	/// Frames are 1-based; -1 until Awake assigns a type.
	/// </summary>
	private int currentFrame = -1;
	private int framesCount = -1;
	
	// run-jump stuff
	private float speed;
	/// <summary>
	/// Magnitude of vertical speed. It is set to 1 at jump start, drains while rising, and grows
	/// from 0 while descending.
	/// </summary>
	private float acceleration = 0;
	
	// visibility for removing when out of window
	private bool isVisible = false;
	
	// sword stuff
	public SliceHandler sliceScript;
	
	// bonus generation stuff
	public BonusGeneratorHandler bonusScript;
	
	// visible stuff
	public MeshFilter objectMeshFilter;
	private Mesh objectMesh;
	private Transform objectTransform;
	private Renderer objectRenderer;
	private Rigidbody objectRigidbody;
	private BoxCollider objectCollider;
	
	// platform stuff
	private Transform currentPlatformTransform;
	private BoxCollider currentPlatformCollider;
	private Transform lastPlatformTransform;
	private BoxCollider lastPlatformCollider;
	
	// particle systems
	public Transform jumpEffectPrefab;
	public Transform splatEffectPrefab;
	public Transform damageEffectPrefab;
	
	// ------------------------------------------------------------------------
	
	public virtual void Awake()
	{
		// if it's a enemy with a sword but not part of a enemy that was sliced, and it was not sliced, delete the sword's script, enemy's layer, and just leave him chillin'
		if( sliceScript != null && sliceScript.isIntegralPart == false && sliceScript.sliceCount == 0 )
		{
			// A sword enemy that is not an integral part and has not been sliced gets the
			// sliced-enemies layer and loses this component. The return skips the rest of the
			// setup.
			gameObject.layer = StageHandler.SLICED_ENEMIES;
			this.enabled = false;
			Destroy( this );
			return;
		}
		
		// MeshFilter.mesh gives this object its own mesh instance, so UV changes below animate
		// only this enemy.
		objectMesh = objectMeshFilter.mesh;
		objectTransform = this.transform;
		objectRenderer = renderer;
		objectRigidbody = rigidbody;
		objectCollider = collider as BoxCollider;
		
		if( enemyType == ENEMY_T1 )
		{
			enemyLifePoints = (int) ENEMY_T1_HP;
			
			// Outside the bamboo forest, T1 runs at 0.2 instead of 0.175 and its frames step every
			// 0.045 s instead of 0.047 s.
			if( StageHandler.currentStage == StageHandler.STAGE_BAMBOO_FOREST )
				speed = NORMAL_SPEED_T1;
			else
				speed = NORMAL_SPEED_T1 + 0.025f;
			
			currentFrame = 1;
			if( StageHandler.currentStage == StageHandler.STAGE_BAMBOO_FOREST )
				animSpeed	= ENEMY_T1_ANIM_RUN_SPEED;
			else
				animSpeed	= ENEMY_T1_ANIM_RUN_SPEED - 0.002f;
			
			framesCount	= ENEMY_T1_FRAMES_COUNT;
			
			objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
		}
		else if( enemyType == ENEMY_T2 )
		{
			enemyLifePoints = (int) ENEMY_T2_HP;
			speed = NORMAL_SPEED_T2;
			
			currentFrame = 1;
			animSpeed	= ENEMY_T2_ANIM_JUMP_SPEED;
			framesCount	= ENEMY_T2_FRAMES_COUNT;
			
			// T2 is the only type drawn from the 4-frame sprite sheet.
			objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_01;
		}
		else if( enemyType == ENEMY_T3 )
		{
			enemyLifePoints = (int) ENEMY_T3_HP;
			speed = NORMAL_SPEED_T3;
			
			currentFrame = 1;
			animSpeed	= ENEMY_T3_ANIM_RUN_SPEED;
			framesCount	= ENEMY_T3_FRAMES_COUNT;
			
			objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
		}
		else if( enemyType == ENEMY_T4 )
		{
			enemyLifePoints = (int) ENEMY_T4_HP;
			speed = NORMAL_SPEED_T4;
			
			currentFrame = 1;
			animSpeed	= ENEMY_T4_ANIM_WALK_SPEED;
			framesCount	= ENEMY_T4_FRAMES_COUNT;
			
			objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
		}
	}
	
	public virtual void Update()
	{
		// While paused, the only work is a stage transition. That marks the enemy dead and removes
		// its collider so no more triggers arrive. Fading does not run until the pause ends.
		if( LoopHandler.gameInPause )
		{
			if( StageHandler.needStageTransition == true )
				if( enemyState != DEAD )
				{
					enemyState = DEAD;
					Destroy( objectCollider );
				}
			
			return;
		}
		
		float deltaTime = Time.deltaTime;
		
		// Caps a single step at 1/16 s. For example, a 0.2 s hitch moves the enemy as if only
		// 0.0625 s had passed.
		if( deltaTime >= 0.0625f )
			deltaTime = 0.0625f;
		
		if( enemyState != DEAD )
		{
			// if not on any platform...
			if( jumpState == NONE && isEnemyOnPlatform == false )
			{
				jumpState = FALLING;
				acceleration = 0;
				
				if( enemyType == ENEMY_T1 )
					animSpeed = ENEMY_T1_ANIM_FALL_SPEED;
				else if( enemyType == ENEMY_T3 )
					animSpeed = ENEMY_T3_ANIM_FALL_SPEED;
			}
			
			//------------
			
			if( jumpState == JUMP_DW )
			{
				// Downward speed builds by 2dt² + 2dt each frame, for example 0.0408 at dt = 0.02.
				// The y step is dt * 0.85 * acceleration.
				acceleration += 2 * deltaTime * deltaTime + 2 * deltaTime;
				float newYPos = objectTransform.position.y - deltaTime * FALL_FACTOR * acceleration;
				objectTransform.position = new Vector3( objectTransform.position.x, newYPos, objectTransform.position.z );
				
				// T1 and T3 queue a jump when the player is higher and they still have a jump
				// allowed; the LIVE block decides whether it fires.
				if( enemyType == ENEMY_T1 || enemyType == ENEMY_T3 )
					if( PlayerHandler.playerCurrentYPos > objectTransform.position.y )
						if( isEnemyAbleToJump == true )
							jumpRequest = true;
			}
			else if( jumpState == JUMP_UP )
			{
				// Rising drains acceleration from 1. At dt = 0.02 it takes about 25 frames to
				// reach 0. The peak y is stored for the ghost-tile landing check in
				// OnTriggerEnter.
				acceleration -= 2 * deltaTime * deltaTime + 2 * deltaTime;
				float newYPos = objectTransform.position.y + deltaTime * FALL_FACTOR * acceleration;
				objectTransform.position = new Vector3( objectTransform.position.x, newYPos, objectTransform.position.z );
				
				if( acceleration <= 0 )
				{
					jumpState = JUMP_DW;
					acceleration = 0;
					
					if( enemyType == ENEMY_T1 )
						animSpeed = ENEMY_T1_ANIM_FALL_SPEED;
					else if( enemyType == ENEMY_T3 )
						animSpeed = ENEMY_T3_ANIM_FALL_SPEED;
					
					enemyLastJumpMaxYPos = objectTransform.position.y;
				}
			}
			else if( jumpState == FALLING )
			{
				acceleration += 2 * deltaTime * deltaTime + 2 * deltaTime;
				float newYPos = objectTransform.position.y - deltaTime * FALL_FACTOR * acceleration;
				objectTransform.position = new Vector3( objectTransform.position.x, newYPos, objectTransform.position.z );
				
				if( enemyType == ENEMY_T1 || enemyType == ENEMY_T3 )
					if( PlayerHandler.playerCurrentYPos > objectTransform.position.y )
						if( isEnemyAbleToJump == true )
							jumpRequest = true;
			}
		}
		
		// sub states --------------------------
		if( enemyState == BORN )
		{
			// BORN lasts exactly one Update.
			enemyState = LIVE;
		}
		else if( enemyState == LIVE )
		{
			// double jump
			if( ( jumpState == JUMP_UP && acceleration <= ( PlayerHandler.MIN_JUMP_ACC * 0.4f ) && jumpCount < 2 ) || ( jumpState != JUMP_UP && jumpCount < 2 ) )
			if( jumpRequest == true )
			if( enemyType != ENEMY_T2 || ( enemyType == ENEMY_T2 && jumpState == NONE && enemyAnimDone == true && currentFrame == 1 ) )
			{
				jumpState = JUMP_UP;
				jumpCount++;
				jumpRequest = false;
				acceleration = 1;
				
				if( enemyType == ENEMY_T1 && StageHandler.currentStage == StageHandler.STAGE_BAMBOO_FOREST )
					animSpeed = ENEMY_T1_ANIM_RUN_SPEED;
				else if( enemyType == ENEMY_T1 && StageHandler.currentStage != StageHandler.STAGE_BAMBOO_FOREST )
					animSpeed = ENEMY_T1_ANIM_RUN_SPEED - 0.002f;
				else if( enemyType == ENEMY_T3 )
					animSpeed = ENEMY_T3_ANIM_RUN_SPEED;
				
				// T1 loses its jump after the second jump, T3 after the first. Both regain it on
				// landing.
				if( enemyType == ENEMY_T1 && jumpCount == 2 )
					isEnemyAbleToJump = false;
				else if( enemyType == ENEMY_T3 && jumpCount == 1 )
					isEnemyAbleToJump = false;
				
				// Places the jump effect at the enemy's feet: its y minus the scaled distance from
				// the pivot to the bottom of its collider.
				Vector3 effectPos = new Vector3( objectTransform.position.x, objectTransform.position.y - ( -objectCollider.center.y + objectCollider.extents.y ) * objectTransform.localScale.y, 0 );
				Transform effect = Instantiate( jumpEffectPrefab, effectPos, jumpEffectPrefab.rotation ) as Transform;
				Vector3 newPos = effect.position;
				newPos.z = StageHandler.STAGE_Z_POS;
				effect.position = newPos;
				effect.parent = objectTransform.parent;
				
				// The jump sound plays only while the enemy is on screen.
				if( objectRenderer.isVisible )
					AudioManager.PlaySoundFX( AudioManager.JUMP );
			}
			
			//------------
			
			if( isEnemyOnGhostTile == false )
			{
				// On a normal platform, only the current span counts as ground.
				if( ( objectTransform.position.x >= currentPlatformXLimitA && objectTransform.position.x <= currentPlatformXLimitB ) == true )
					isEnemyOnPlatform = true;
				else
					isEnemyOnPlatform = false;
				
				// T4 walks left until it reaches its left walking limit, then enemyAnimDone flips
				// and it walks right to the right limit. For T4 this flag is the walking
				// direction.
				if( enemyType == ENEMY_T4 && enemyAnimDone == false )
				{
					if( objectTransform.position.x <= currentWalkingXLimitA )
						enemyAnimDone = true;
				}
				else if( enemyType == ENEMY_T4 && enemyAnimDone == true )
					if( objectTransform.position.x >= currentWalkingXLimitB )
						enemyAnimDone = false;
			}
			else
			{
				// On a ghost tile, standing over either the current or the last span counts as
				// ground.
				if( ( ( objectTransform.position.x >= currentPlatformXLimitA && objectTransform.position.x <= currentPlatformXLimitB ) || ( objectTransform.position.x >= lastPlatformXLimitA && objectTransform.position.x <= lastPlatformXLimitB ) ) == true )
					isEnemyOnPlatform = true;
				else
					isEnemyOnPlatform = false;
			}
			
			//------------
			
			if( enemyType != ENEMY_T2 && enemyType != ENEMY_T4 || ( enemyType == ENEMY_T4 && enemyAnimDone == false ) || ( enemyType == ENEMY_T2 && jumpState != NONE ) )
			{
				float newXPos = objectTransform.position.x - speed * deltaTime;
				objectTransform.position = new Vector3( newXPos, objectTransform.position.y, objectTransform.position.z );
			}
			else if( enemyType == ENEMY_T4 && enemyAnimDone == true )
			{
				float newXPos = objectTransform.position.x + speed * deltaTime;
				objectTransform.position = new Vector3( newXPos, objectTransform.position.y, objectTransform.position.z );
			}
			
			//------------
			
			if( isEnemyDamaged == true )
			{
				// The colour test applies the red-orange tint once. After DAMAGED_TTL (0.1 s)
				// white is restored.
				enemyDamagedTimer += deltaTime;
				
				if( objectRenderer.material.color == Color.white )
					objectRenderer.material.color = new Color( 1, 0.15f, 0, 1 );
				
				if( enemyDamagedTimer >= DAMAGED_TTL )
				{
					isEnemyDamaged = false;
					enemyDamagedTimer = 0;
					objectRenderer.material.color = Color.white;
				}
			}
			
			//------------
			
			if( framesCount != NONE )
			{
				// Subtracting animSpeed keeps the overshoot, so frame timing does not drift with
				// uneven deltaTime.
				animateTimer += deltaTime;
				
				if( animateTimer >= animSpeed )
				{
					animateTimer -= animSpeed;
					
					// While rising, T1 holds at frame 6 and T3 at frame 2; otherwise they loop
					// through all frames.
					if( enemyType == ENEMY_T1 )
					{
						if( jumpState != JUMP_UP )
							currentFrame++;
						else if( jumpState == JUMP_UP && currentFrame != 6 )
							currentFrame++;
						
						if( currentFrame > framesCount )
							currentFrame = 1;
					}
					else if( enemyType == ENEMY_T2 )
					{
						// A standing T2 plays frames 1→4, sets enemyAnimDone, then plays back 4→1,
						// which satisfies the jump gate. While airborne its frame does not change.
						if( jumpState == NONE && currentFrame < framesCount && enemyAnimDone == false )
							currentFrame++;
						else if( jumpState == NONE && currentFrame == framesCount && enemyAnimDone == false )
							enemyAnimDone = true;
						else if( jumpState == NONE && currentFrame > 1 && enemyAnimDone == true )
							currentFrame--;
					}
					else if( enemyType == ENEMY_T3 )
					{
						if( jumpState != JUMP_UP )
							currentFrame++;
						else if( jumpState == JUMP_UP && currentFrame != 2 )
							currentFrame++;
						
						if( currentFrame > framesCount )
							currentFrame = 1;
					}
					else if( enemyType == ENEMY_T4 )
					{
						// T4 plays forward while walking left and backward while walking right.
						if( enemyAnimDone == false )
						{
							currentFrame++;
							
							if( currentFrame > framesCount )
								currentFrame = 1;
						}
						else
						{
							currentFrame--;
							
							if( currentFrame < 1 )
								currentFrame = framesCount;
						}
					}
					
					// Frames 5–8 exist only in the 8-frame sheet, so only types with 8-frame UVs
					// reach them.
					switch( currentFrame )
					{
						case 1:
							if( enemyType != ENEMY_T2 )
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
							else
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_01;
							break;
						case 2:
							if( enemyType != ENEMY_T2 )
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_02;
							else
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_02;
							break;
						case 3:
							if( enemyType != ENEMY_T2 )
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_03;
							else
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_03;
							break;
						case 4:
							if( enemyType != ENEMY_T2 )
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_04;
							else
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_04;
							break;
						case 5:
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_05;
							break;
						case 6:
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_06;
							break;
						case 7:
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_07;
							break;
						case 8:
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_08;
							break;
					}
				}
			}
		}
		else if( enemyState == DEAD )
		{
			// if damaged on set blink
			if( objectRenderer.material.color == Color.white )
				objectRenderer.material.color = new Color( 1, 0.15f, 0, 1 );
			
			// Alpha drops by 2 per second, so a fully opaque enemy vanishes in 0.5 s and is then
			// deactivated.
			float currentAlpha = objectRenderer.material.color.a - deltaTime * 2;
			Color fadeColor = objectRenderer.material.color;
			fadeColor.a = currentAlpha;
			objectRenderer.material.color = fadeColor;
			
			if( objectRenderer.material.color.a <= 0 )
				this.gameObject.active = false;
		}
	}
	
	// if within camera's FOV
	public virtual void OnBecameVisible()
	{
		// Only the first appearance on screen re-enables the component and collider and starts the
		// BORN state.
		if( isVisible == false )
		{
			this.enabled = true;
			objectCollider.enabled = true;
			isVisible = true;
			enemyState = BORN;
		}
	}
	
	// wait before deallocating object
	public virtual IEnumerator OnBecameInvisible()
	{
		// Unity runs this as a coroutine. If the renderer is visible again after CAM_DEALLOC_TTL
		// seconds, the enemy is kept.
		yield return new WaitForSeconds( CameraHandler.CAM_DEALLOC_TTL );
		
		// if still within FOV, abort
		if( objectRenderer.isVisible )
			yield break;
		
		gameObject.active = false;
		// Deactivation also clears any attached bonus generator.
		if( bonusScript != null )
			bonusScript.ClearBonusGenerator();
	}
	
	// collision detection
	public virtual void OnTriggerEnter( Collider other )
	{
		bool isFirstPlatform = false;
		
		if( enemyState != DEAD )
		{
			int otherLayer = other.gameObject.layer;
			
			if( otherLayer == StageHandler.PLATFORMS || otherLayer == StageHandler.GHOST_TILES )
			{
				// Only colliders not already stored as current or last are recorded; the first one
				// is always taken.
				if( currentPlatformCollider == null || ( other != currentPlatformCollider && other != lastPlatformCollider ) )
				{
					if( otherLayer == StageHandler.GHOST_TILES )
						isEnemyOnGhostTile = true;
					else
						isEnemyOnGhostTile = false;
					
					Transform tmpTransform = other.transform;
					BoxCollider tmpCollider = other as BoxCollider;
					
					// World-space edges are the collider's x extent times the platform's scale on
					// each side of its position.
					float tempXLimitA = tmpTransform.position.x - tmpCollider.extents.x * tmpTransform.localScale.x;
					float tempXLimitB = tmpTransform.position.x + tmpCollider.extents.x * tmpTransform.localScale.x;
					
					isFirstPlatform = false;
					
					// The enemy moves left, so a platform starting at or left of the current one
					// replaces it, and the old one becomes last. For example, current [2,4] plus
					// new [0,1.9] gives current [0,1.9] and last [2,4].
					if( tempXLimitA <= currentPlatformXLimitA && currentPlatformXLimitA != 0 )
					{
						lastPlatformTransform = currentPlatformTransform;
						lastPlatformCollider = currentPlatformCollider;
						lastPlatformXLimitA = currentPlatformXLimitA;
						lastPlatformXLimitB = currentPlatformXLimitB;
						currentPlatformTransform = tmpTransform;
						currentPlatformCollider = tmpCollider;
						currentPlatformXLimitA = tempXLimitA;
						currentPlatformXLimitB = tempXLimitB;
						
						// sometimes walking stuff is set with the previous collider, this line fixes this ...
						if( enemyType == ENEMY_T4 )
						{
							currentWalkingXLimitA = currentPlatformXLimitA + ( -objectCollider.center.x + objectCollider.extents.x ) * objectTransform.localScale.x;
							currentWalkingXLimitB = currentPlatformXLimitB - ( -objectCollider.center.x + objectCollider.extents.x ) * objectTransform.localScale.x;
						}
					}
					else if( tempXLimitA <= lastPlatformXLimitA && currentPlatformXLimitA != 0 )
					{
						lastPlatformTransform = tmpTransform;
						lastPlatformCollider = tmpCollider;
						lastPlatformXLimitA = tempXLimitA;
						lastPlatformXLimitB = tempXLimitB;
					}
					else if( ( tempXLimitA > lastPlatformXLimitA ) && currentPlatformXLimitA != 0 )
					{
						// A platform to the right is taken as last only while last and current are
						// the same platform, that is, right after the first one.
						if( ( lastPlatformXLimitA == currentPlatformXLimitA ) == true )
						{
							lastPlatformTransform = tmpTransform;
							lastPlatformCollider = tmpCollider;
							lastPlatformXLimitA = tempXLimitA;
							lastPlatformXLimitB = tempXLimitB;
						}
					}
					else if( currentPlatformXLimitA == 0 )
					{
						// same as above: sometimes walking stuff is set with the previous collider, this line fixes this ...
						isFirstPlatform = true;
						currentPlatformTransform = tmpTransform;
						currentPlatformCollider = tmpCollider;
						currentPlatformXLimitA = tempXLimitA;
						currentPlatformXLimitB = tempXLimitB;
						lastPlatformTransform = currentPlatformTransform;
						lastPlatformCollider = currentPlatformCollider;
						lastPlatformXLimitA = currentPlatformXLimitA;
						lastPlatformXLimitB = currentPlatformXLimitB;
						
						if( enemyType == ENEMY_T4 )
						{
							currentWalkingXLimitA = currentPlatformXLimitA + ( -objectCollider.center.x + objectCollider.extents.x ) * objectTransform.localScale.x;
							currentWalkingXLimitB = currentPlatformXLimitB - ( -objectCollider.center.x + objectCollider.extents.x ) * objectTransform.localScale.x;
						}
					}
					
					// Resting height is the platform's top face plus the scaled distance from the
					// enemy's pivot to its collider bottom.
					enemyYPosOnPlatform = ( -objectCollider.center.y + objectCollider.extents.y ) * objectTransform.localScale.y + currentPlatformTransform.position.y + ( currentPlatformCollider.center.y + currentPlatformCollider.extents.y ) * currentPlatformTransform.localScale.y;
					
					if( isEnemyOnGhostTile == false && isFirstPlatform == false )
					{
						if( ( objectTransform.position.x >= currentPlatformXLimitA && objectTransform.position.x <= currentPlatformXLimitB ) == true )
							isEnemyOnPlatform = true;
						else
							isEnemyOnPlatform = false;
					}
					else if( isEnemyOnGhostTile == true && isFirstPlatform == false )
					{
						if( ( ( objectTransform.position.x >= currentPlatformXLimitA && objectTransform.position.x <= currentPlatformXLimitB ) || ( objectTransform.position.x >= lastPlatformXLimitA && objectTransform.position.x <= lastPlatformXLimitB ) ) == true )
							isEnemyOnPlatform = true;
						else
							isEnemyOnPlatform = false;
					}
					else
					{
						isEnemyOnPlatform = true;
					}
				}
				
				if( isEnemyOnPlatform == true )
				{
					// Landing happens only while descending, so platforms touched while rising
					// never stop the jump.
					if( jumpState == JUMP_DW || jumpState == FALLING )
					{
							if( isEnemyOnGhostTile == true && isFirstPlatform == false )
							{
								// The stored peak is turned into foot height and compared to the
								// tile top. The enemy lands on a ghost tile only if its feet
								// peaked at or above it, or if it walked off an edge. Otherwise it
								// passes through from below.
								enemyLastJumpMaxYPos -= ( -objectCollider.center.y + objectCollider.extents.y ) * objectTransform.localScale.y;
								float actualYPos = currentPlatformTransform.position.y + ( currentPlatformCollider.center.y + currentPlatformCollider.extents.y ) * currentPlatformTransform.localScale.y;
								
								if( enemyLastJumpMaxYPos >= actualYPos || jumpState == FALLING )
								{
									jumpState = NONE;
									jumpCount = 0;
									
									// T2 queues its next jump immediately and restarts its crouch
									// animation.
									if( enemyType == ENEMY_T2 )
									{
										jumpRequest = true;
										enemyAnimDone = false;
									}
									
									acceleration = 0;
									
									if( enemyType == ENEMY_T1 && StageHandler.currentStage == StageHandler.STAGE_BAMBOO_FOREST )
										animSpeed = ENEMY_T1_ANIM_RUN_SPEED;
									else if( enemyType == ENEMY_T1 && StageHandler.currentStage != StageHandler.STAGE_BAMBOO_FOREST )
										animSpeed = ENEMY_T1_ANIM_RUN_SPEED - 0.002f;
									else if( enemyType == ENEMY_T3 )
										animSpeed = ENEMY_T3_ANIM_RUN_SPEED;
									else if( enemyType == ENEMY_T4 )
										animSpeed = ENEMY_T4_ANIM_WALK_SPEED;
									
									if( enemyType == ENEMY_T1 || enemyType == ENEMY_T3 )
										isEnemyAbleToJump = true;
									
									// Snaps y onto the platform top so the fall's overshoot is
									// removed.
									objectTransform.position = new Vector3( objectTransform.position.x, enemyYPosOnPlatform, objectTransform.position.z );
								}
							}
							else
							{
								jumpState = NONE;
								jumpCount = 0;
								
								if( enemyType == ENEMY_T2 )
								{
									jumpRequest = true;
									enemyAnimDone = false;
								}
								
								acceleration = 0;
								
								if( enemyType == ENEMY_T1 && StageHandler.currentStage == StageHandler.STAGE_BAMBOO_FOREST )
									animSpeed = ENEMY_T1_ANIM_RUN_SPEED;
								else if( enemyType == ENEMY_T1 && StageHandler.currentStage != StageHandler.STAGE_BAMBOO_FOREST )
									animSpeed = ENEMY_T1_ANIM_RUN_SPEED - 0.002f;
								else if( enemyType == ENEMY_T3 )
									animSpeed = ENEMY_T3_ANIM_RUN_SPEED;
								else if( enemyType == ENEMY_T4 )
									animSpeed = ENEMY_T4_ANIM_WALK_SPEED;
								
								if( enemyType == ENEMY_T1 || enemyType == ENEMY_T3 )
									isEnemyAbleToJump = true;
								
								objectTransform.position = new Vector3( objectTransform.position.x, enemyYPosOnPlatform, objectTransform.position.z );
							}
					}
				}
			}
			else if( otherLayer == StageHandler.SHURIKEN && enemyState == LIVE && PlayerHandler.playerState == PlayerHandler.LIVE )
			{
				// Once slicing has started, projectile hits no longer count.
				if( sliceScript == null || sliceScript.isSlicingStarted == false )
				{
					// Shurikens tagged "normal" deal SHURIKEN_DMG; any other tag deals
					// SUPER_SHURIKEN_DMG.
					if( other.CompareTag( "normal" ) )
						enemyLifePoints -= PlayerHandler.SHURIKEN_DMG;
					else
						enemyLifePoints -= PlayerHandler.SUPER_SHURIKEN_DMG;
					
					isEnemyDamaged = true;
					enemyDamagedTimer = 0;
					
					if( enemyLifePoints <= 0 )
					{
						// Removing the collider stops further hits, and the DEAD branch of Update
						// fades the body out.
						enemyState = DEAD;
						Destroy( objectCollider );
						AddScore( false );
						ScoreHandler.killsCount++;
						
						if( bonusScript != null )
							bonusScript.GenerateBonus();
					}
				}
			}
			else if( otherLayer == StageHandler.BOMB && enemyState == LIVE && PlayerHandler.playerState == PlayerHandler.LIVE )
			{
				if( sliceScript == null || sliceScript.isSlicingStarted == false )
				{
					enemyLifePoints -= PlayerHandler.BOMB_DMG;
					isEnemyDamaged = true;
					enemyDamagedTimer = 0;
					
					if( enemyLifePoints <= 0 )
					{
						enemyState = DEAD;
						Destroy( objectCollider );
						AddScore( false );
						ScoreHandler.killsCount++;
						
						if( bonusScript != null )
							bonusScript.GenerateBonus();
					}
				}
			}
			else if( otherLayer == StageHandler.PLAYER && enemyState == LIVE && PlayerHandler.playerState == PlayerHandler.LIVE )
			{
				// The player loses one life point only when not in tiger mode, its aftermath, or
				// an existing damage window.
				if( PlayerHandler.tigerModeOn == false && PlayerHandler.isPlayerDamaged == false && PlayerHandler.isPostTigerMode == false )
				{
					PlayerHandler.lifePoints--;
					PlayerHandler.isPlayerDamaged = true;
					AudioManager.PlaySoundFX( AudioManager.PLAYER_HIT );
					Vector3 effectPos = new Vector3( CameraHandler.camCurrentXPos - PlayerHandler.DIST_FROM_CAM_X * 0.5f, PlayerHandler.playerCurrentYPos, StageHandler.STAGE_Z_POS );
					Transform effect = Instantiate( damageEffectPrefab, effectPos, damageEffectPrefab.rotation ) as Transform;
					// The effect is parented to the enemy's grandparent, unlike the other effects,
					// which use the direct parent.
					effect.parent = objectTransform.parent.parent;
				}
			}
			else if( otherLayer == StageHandler.PLAYER_TIGER )
			{
				// Tiger contact has no LIVE check, so any enemy not yet dead is eaten.
				enemyState = DEAD;
				Destroy( objectCollider );
				
				AddScore( false );
				ScoreHandler.killsCount++;
				
				PlayerHandler.tigerCharge += PlayerHandler.TIGER_EAT_RECHARGE;
				
				// Tiger charge is clamped to 1.
				if( PlayerHandler.tigerCharge > 1 )
					PlayerHandler.tigerCharge = 1;
				
				// The splat is offset 0.07 right and jittered ±0.05 in y.
				float randomY = UnityEngine.Random.Range( -0.05f, 0.05f );
				Vector3 effectPos = new Vector3( objectTransform.position.x + 0.07f, objectTransform.position.y + randomY, objectTransform.position.z );
				Transform effect = Instantiate( splatEffectPrefab, effectPos, splatEffectPrefab.rotation ) as Transform;
				
				Vector3 newPos = effect.position;
				newPos.z = StageHandler.STAGE_Z_POS;
				effect.position = newPos;
				effect.parent = objectTransform.parent;
				
				AudioManager.PlaySoundFX( AudioManager.SQUASH );
			}
		}
	}
	
	public virtual int SliceDamage()
	{
		// Returns the remaining life points after a sword hit. At 0 or below it plays the splat
		// and squash, but does not change enemyState or the collider here.
		enemyLifePoints -= PlayerHandler.swordDamage;
		
		if( enemyLifePoints > 0 )
		{
			isEnemyDamaged = true;
			enemyDamagedTimer = 0;
			AudioManager.PlaySoundFX( AudioManager.SWORD_HIT );
		}
		else
		{
			Transform effect = Instantiate( splatEffectPrefab, objectTransform.position, splatEffectPrefab.rotation ) as Transform;
			
			Vector3 newPos = effect.position;
			newPos.z = StageHandler.STAGE_Z_POS;
			effect.position = newPos;
			effect.parent = objectTransform.parent;
			
			AudioManager.PlaySoundFX( AudioManager.SQUASH );
		}
		
		return enemyLifePoints;
	}
	
	public virtual void AddScore( bool doHit )
	{
		// An enemyType outside the four known values scores 0; doHit is passed through unchanged.
		int scoreValue = 0;
		
		if( enemyType == ENEMY_T1 )
			scoreValue = ENEMY_T1_SCORE;
		else if( enemyType == ENEMY_T2 )
			scoreValue = ENEMY_T2_SCORE;
		else if( enemyType == ENEMY_T3 )
			scoreValue = ENEMY_T3_SCORE;
		else if( enemyType == ENEMY_T4 )
			scoreValue = ENEMY_T4_SCORE;
		
		ScoreHandler.ComputeScore( scoreValue, doHit );
	}
}
