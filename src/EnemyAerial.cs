/*
 * Drives one flying enemy of three kinds (A1, A2, A3) through a small state machine: NONE until
 * its renderer first becomes visible, then BORN for one frame, then LIVE, then DEAD, after which
 * it fades out and deactivates its GameObject. Awake picks hit points, behaviour and sprite
 * animation for the kind, and Update moves, flashes and animates the enemy with a frame time
 * capped at 0.0625 s. Trigger contacts with shurikens, bombs, the player and the tiger form, and
 * sword hits through SliceDamage, lower hit points and share the same kill steps: drop the
 * collider, score, count the kill and clear any soul link. Much of the behaviour reads and writes
 * static state on the player, camera, stage and score handlers.
 */
using UnityEngine;
using System;
using System.Collections;


[System.Serializable]
public class EnemyAerial : MonoBehaviour
{
	/// <summary>
	/// BORN, ENEMY_A1 and ENEMY_BEHAVIOUR_A have no initializer, so each is 0; they share that
	/// value with one another but not with NONE (-1), which is why a new enemy is not BORN until
	/// OnBecameVisible sets it.
	/// </summary>
	public static int BORN;
	public static int ENEMY_A1;
	public static int ENEMY_BEHAVIOUR_A;
	public int enemyType;
	public bool isTenguSpearGenerated;
	/// <summary>
	/// Holds one of NONE, BORN, LIVE or DEAD; Update branches on it, and the trigger handlers test
	/// it before they apply damage.
	/// </summary>
	int enemyState;
	int enemyLifePoints;
	public static  int NONE = -1;
	public static  int LIVE = 1;
	public static  int DEAD = 2;
	public static  int ENEMY_A2 = 1;
	public static  int ENEMY_A3 = 2;
	public static  int ENEMY_BEHAVIOUR_B = 1;
	public static  float ENEMY_A1_HP = 1;
	public static  float ENEMY_A2_HP = 2;
	public static  float ENEMY_A3_HP = 4;
	public static  int ENEMY_A1_SCORE = 2;
	public static  int ENEMY_A2_SCORE = 4;
	public static  int ENEMY_A3_SCORE = 6;
	public static float DAMAGED_TTL = 0.1f;
	public static float AERIAL_DEFAULT_HEIGHT = 0.35f;
	public static float ENEMY_A01_ANIM_SPEED = 0.045f;
	public static int ENEMY_A01_FRAMES_COUNT = 6;
	public static float ENEMY_A02_ANIM_SPEED = 0.1f;
	public static int ENEMY_A02_FRAMES_COUNT = 4;
	public static float ENEMY_A03_ANIM_SPEED = 0.062f;
	public static int ENEMY_A03_FRAMES_COUNT = 6;
	/// <summary>
	/// With enemyDamagedTimer, drives the short orange-red flash shown after a hit that does not
	/// kill.
	/// </summary>
	bool isEnemyDamaged;
	float enemyDamagedTimer;
	/// <summary>
	/// Animation direction for the A3 kind: false while frames count up, true while they count back
	/// down.
	/// </summary>
	bool enemyAnimDone;
	int enemyBehaviour;
	float animateTimer;
	float animSpeed;
	int currentFrame;
	int framesCount;
	/// <summary>
	/// Unit vector from the aim point to the enemy, fixed at BORN; A3 behaviour B moves against it,
	/// toward the aim point.
	/// </summary>
	Vector3 dirVector;
	Vector3 initialPos;
	/// <summary>
	/// Phase angles in radians for the A2 orbit around initialPos.
	/// </summary>
	float xCircularPos;
	float yCircularPos;
	bool isVisible;
	Vector3 currentVelocity = Vector3.zero;
	public SliceHandler sliceScript;
	public BonusGeneratorHandler bonusScript;
	public Renderer enemyA2AuraRenderer;
	public MeshFilter objectMeshFilter;
	Mesh objectMesh;
	Transform objectTransform;
	Renderer objectRenderer;
	Rigidbody objectRigidbody;
	BoxCollider objectCollider;
	SoulLinkEffect soulLinkEffectScript;
	public Transform soulLinkEffectPrefab;
	public Transform tenguSpearPrefab;
	public Transform splatEffectPrefab;
	public Transform damageEffectPrefab;
	
	/// <summary>
	/// Sets defaults before Awake runs: the A1 kind, state NONE, behaviour A, and NONE as the frame
	/// marker. Awake then replaces life, frame and animation values for the chosen kind.
	/// </summary>
	public EnemyAerial ()
	{
		enemyType = ENEMY_A1;
		enemyState = NONE;
		enemyLifePoints = (int)ENEMY_A1_HP;
		enemyBehaviour = ENEMY_BEHAVIOUR_A;
		currentFrame = NONE;
		framesCount = NONE;
		this.dirVector = Vector3.zero;
		this.initialPos = Vector3.zero;
		this.currentVelocity = Vector3.zero;
	}
	
	public virtual void  Awake ()
	{
		// A sliced piece that is not an integral part and has a slice count of 0 goes to the
		// sliced-enemies layer and drops this component, so it never moves, animates or takes
		// hits. Every other case caches its components and sets up the kind.
		if (sliceScript != null && !(sliceScript.isIntegralPart) && sliceScript.sliceCount == 0) {
			gameObject.layer = StageHandler.SLICED_ENEMIES;
			enabled = false;
			UnityEngine.Object.Destroy(this);
		} else {
			objectMesh = objectMeshFilter.mesh;
			objectTransform = transform;
			objectRenderer = renderer;
			objectRigidbody = rigidbody;
			objectCollider = (BoxCollider)collider;
			if (this.enemyType == ENEMY_A1) {
				enemyLifePoints = (int)ENEMY_A1_HP;
				currentFrame = 1;
				animSpeed = ENEMY_A01_ANIM_SPEED;
				framesCount = ENEMY_A01_FRAMES_COUNT;
				objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
			} else if (this.enemyType == ENEMY_A2) {
				enemyLifePoints = (int)ENEMY_A2_HP;
				// Before the summer night town stage, an A2 takes behaviour A or B with even odds
				// (Range with int bounds 0 and 2 returns 0 or 1). From that stage on, it always
				// takes B, the soul-link draining kind.
				if (StageHandler.currentStage < StageHandler.STAGE_SUMMER_NIGHT_TOWN) {
					enemyBehaviour = UnityEngine.Random.Range(0, 2);
				} else {
					enemyBehaviour = ENEMY_BEHAVIOUR_B;
				}
				currentFrame = 1;
				animSpeed = ENEMY_A02_ANIM_SPEED;
				framesCount = ENEMY_A02_FRAMES_COUNT;
				objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_01;
			} else if (this.enemyType == ENEMY_A3) {
				enemyLifePoints = (int)ENEMY_A3_HP;
				enemyBehaviour = UnityEngine.Random.Range(0, 2);
				currentFrame = 1;
				animSpeed = ENEMY_A03_ANIM_SPEED;
				framesCount = ENEMY_A03_FRAMES_COUNT;
				objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
			}
		}
	}
	
	public virtual void  Update ()
	{
		// While paused, a pending stage transition kills the enemy without score and clears its
		// soul link. On game over or game clear, only an A1 rigidbody is frozen by making it
		// kinematic.
		if (LoopHandler.gameInPause) {
			if (StageHandler.needStageTransition && enemyState != DEAD) {
				enemyState = DEAD;
				UnityEngine.Object.Destroy(objectCollider);
				if (enemyType == ENEMY_A1) {
					objectRigidbody.Sleep();
				}
				if (soulLinkEffectScript != null) {
					soulLinkEffectScript.Clear(enemyA2AuraRenderer);
				}
			} else if ((LoopHandler.loopMainState == LoopHandler.GAMEOVER_STATE) || (LoopHandler.loopMainState == LoopHandler.GAME_CLEAR_STATE)) {
				if (enemyType == ENEMY_A1 && !(objectRigidbody.isKinematic)) {
					objectRigidbody.isKinematic = true;
					objectRigidbody.Sleep();
				}
			}
		} else {
			float deltaTime = Time.deltaTime;
			// The cap limits the step size after a long frame: at 0.2 s the motion, flash and fade
			// each advance only 0.0625 s.
			if (deltaTime >= 0.0625f) {
				deltaTime = 0.0625f;
			}
			// BORN lasts one frame and does the setup that needs the world position. An A2 records
			// its orbit centre; behaviour A hides the aura, and behaviour B spawns a soul-link
			// effect on the stage plane under the same parent. An A3 with behaviour B aims at a
			// point half the camera distance behind the camera, at the player's height.
			if (enemyState == BORN) {
				if (enemyType == ENEMY_A2) {
					initialPos = objectTransform.position;
					if (enemyBehaviour == ENEMY_BEHAVIOUR_A) {
						enemyA2AuraRenderer.gameObject.active = false;
					} else if (enemyBehaviour == ENEMY_BEHAVIOUR_B) {
						Transform soulLink = (Transform)Instantiate(soulLinkEffectPrefab, objectTransform.position, soulLinkEffectPrefab.rotation);
						Vector3 soulLinkPos = soulLink.position;
						soulLinkPos.z = StageHandler.STAGE_Z_POS;
						soulLink.position = soulLinkPos;
						soulLink.parent = objectTransform.parent;
						soulLinkEffectScript = (SoulLinkEffect)soulLink.GetComponent(typeof(SoulLinkEffect));
					}
				} else if (enemyType == ENEMY_A3 && enemyBehaviour == ENEMY_BEHAVIOUR_B) {
					Vector3 pos = new Vector3(CameraHandler.camCurrentXPos - (PlayerHandler.DIST_FROM_CAM_X * 0.5f), PlayerHandler.playerCurrentYPos, StageHandler.STAGE_Z_POS);
					dirVector = objectTransform.position - pos;
					dirVector.Normalize();
					// The oriented angle between dirVector and the enemy's left axis becomes the Z
					// rotation, turning the sprite to face along its line of flight.
					objectTransform.localEulerAngles = new Vector3 (0, 180, -ComputeOrientedAngleFast(dirVector, -objectTransform.right));
				}
				enemyState = LIVE;
			} else if (enemyState == LIVE) {
				if (isEnemyDamaged) {
					enemyDamagedTimer += deltaTime;
					// Tinting only when the colour is white keeps repeated hits from resetting the
					// tint. After DAMAGED_TTL (0.1 s) the colour goes back to white.
					if (objectRenderer.material.color == Color.white) {
						objectRenderer.material.color = new Color(1, 0.15f, 0, 1);
					}
					if (enemyDamagedTimer >= DAMAGED_TTL) {
						isEnemyDamaged = false;
						enemyDamagedTimer = 0;
						objectRenderer.material.color = Color.white;
					}
				}
				if (enemyType == ENEMY_A2) {
					xCircularPos += deltaTime * 2;
					yCircularPos += deltaTime * 2;
					// Both phases grow at 2 rad/s, so the enemy circles initialPos with a 0.1
					// radius once in about 3.14 s.
					objectTransform.position = initialPos + new Vector3 (Mathf.Cos(xCircularPos), Mathf.Sin(yCircularPos), 0) * 0.1f;
					if (enemyBehaviour == ENEMY_BEHAVIOUR_B) {
						// The link starts only when the enemy is no more than 0.1 past the
						// camera's x and tiger mode is off. While the link is LIVE it drains the
						// sword charge at 0.35 times the normal consumption per second, never
						// below MIN_SWORD_CHARGE.
						if (soulLinkEffectScript.effectState == SoulLinkEffect.NONE) {
							if (!(objectTransform.position.x > (CameraHandler.camCurrentXPos + 0.1f)) && !(PlayerHandler.tigerModeOn)) {
								soulLinkEffectScript.Init(objectTransform, enemyA2AuraRenderer);
							}
						} else if (soulLinkEffectScript.effectState == SoulLinkEffect.LIVE) {
							PlayerHandler.swordCharge -= deltaTime * PlayerHandler.SWORD_CONSUMPTION * 0.35f;
							if (PlayerHandler.swordCharge <= PlayerHandler.MIN_SWORD_CHARGE) {
								PlayerHandler.swordCharge = PlayerHandler.MIN_SWORD_CHARGE;
							}
						}
					}
				} else if (enemyType == ENEMY_A3) {
					// Behaviour A moves toward the player's current height at 0.15 units per
					// second. If a step passes that height, it snaps to it, so the enemy does not
					// jitter around the target.
					if (enemyBehaviour == ENEMY_BEHAVIOUR_A) {
						if ((objectTransform.position.y > PlayerHandler.playerCurrentYPos)) {
							Vector3 downPos = objectTransform.position;
							downPos.y = objectTransform.position.y - (deltaTime * 0.15f);
							objectTransform.position = downPos;
							if (objectTransform.position.y < PlayerHandler.playerCurrentYPos) {
								Vector3 clampPos = objectTransform.position;
								clampPos.y = PlayerHandler.playerCurrentYPos;
								objectTransform.position = clampPos;
							}
						} else if ((objectTransform.position.y < PlayerHandler.playerCurrentYPos)) {
							Vector3 upPos = objectTransform.position;
							upPos.y = objectTransform.position.y + (deltaTime * 0.15f);
							objectTransform.position = upPos;
							if (objectTransform.position.y > PlayerHandler.playerCurrentYPos) {
								Vector3 clampPos = objectTransform.position;
								clampPos.y = PlayerHandler.playerCurrentYPos;
								objectTransform.position = clampPos;
							}
						}
					} else if (enemyBehaviour == ENEMY_BEHAVIOUR_B) {
						objectTransform.position = objectTransform.position - dirVector * deltaTime * 0.35f;
					}
				}
				// Frame steps come from a timer: subtracting animSpeed instead of zeroing keeps
				// the leftover time. A1 and A2 loop 1..N. A3 goes back and forth: 1..6, then 7 is
				// caught and set to 5, it counts down to 1, then 0 is caught and set to 2, giving
				// 1,2,3,4,5,6,5,4,3,2,1,2,...
				if (framesCount != NONE) {
					animateTimer += deltaTime;
					if (animateTimer >= animSpeed) {
						animateTimer -= animSpeed;
						if (enemyType == ENEMY_A1 || enemyType == ENEMY_A2) {
							currentFrame += 1;
							if (currentFrame > framesCount) {
								currentFrame = 1;
							}
						} else {
							if (!enemyAnimDone) {
								currentFrame += 1;
							} else if (enemyAnimDone) {
								currentFrame -= 1;
							}
							if (currentFrame > framesCount && !enemyAnimDone) {
								enemyAnimDone = true;
								currentFrame = framesCount - 1;
							} else if (currentFrame < 1 && enemyAnimDone) {
								enemyAnimDone = false;
								currentFrame = 2;
							}
						}
						// A2 uses the four-frame sprite sheet (X4); the other kinds use the
						// eight-frame sheet (X8). Frames 5 and 6 come only from the six-frame
						// kinds.
						switch (currentFrame) {
						case 1:
							if (enemyType != ENEMY_A2) {
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_01;
							} else {
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_01;
							}
							break;
						case 2:
							if (enemyType != ENEMY_A2) {
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_02;
							} else {
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_02;
							}
							break;
						case 3:
							if (enemyType != ENEMY_A2) {
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_03;
							} else {
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_03;
							}							
							break;
						case 4:
							if (enemyType != ENEMY_A2) {
								objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_04;
							} else {
								objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_04;
							}	
							break;
						case 5:
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_05;
							break;
						case 6:
							objectMesh.uv = SpriteInfo.SPRITE_X8_FRAME_06;
							break;
						}
					}
				}
			} else if (enemyState == DEAD) {
				// A dead enemy gets the damage tint and loses 2 alpha per second, so from full
				// alpha it fades out in about 0.5 s and then deactivates.
				if (objectRenderer.material.color == Color.white) {
					objectRenderer.material.color = new Color(1, 0.15f, 0, 1);
				}
				Color fadeColor = objectRenderer.material.color;
				fadeColor.a = objectRenderer.material.color.a - deltaTime * 2;
				objectRenderer.material.color = fadeColor;
				if (objectRenderer.material.color.a <= 0) {
					gameObject.active = false;
				}
			}
		}
	}
	
	public virtual void  OnBecameVisible ()
	{
		// Only the first time the enemy is seen does it enable the component and collider and
		// enter BORN; later visibility changes do not restart it.
		if (!isVisible) {
			enabled = true;
			objectCollider.enabled = true;
			isVisible = true;
			enemyState = BORN;
		}
	}
	
	/// <summary>
	/// Unity runs this message as a coroutine. A soul link is cleared right away once the enemy is
	/// left of the camera by more than DIST_FROM_CAM_X. After CAM_DEALLOC_TTL the object is
	/// deactivated, and its bonus generator cleared, only if it is still not visible.
	/// </summary>
	public virtual IEnumerator  OnBecameInvisible ()
	{
		if (soulLinkEffectScript != null) {
			if (objectTransform.position.x < CameraHandler.camCurrentXPos - PlayerHandler.DIST_FROM_CAM_X) {
				soulLinkEffectScript.Clear(enemyA2AuraRenderer);
			}
		}
		yield return (new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL));
		if (!(objectRenderer.isVisible)) {
			gameObject.active = false;
			if (bonusScript != null) {
				bonusScript.ClearBonusGenerator();
			}
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other   )
	{
		// Contacts count only while the player is LIVE.
		if (PlayerHandler.playerState == PlayerHandler.LIVE) {
			int otherLayer = other.gameObject.layer;
			if (otherLayer == StageHandler.SHURIKEN) {
				// Shurikens hurt only a LIVE enemy that is not being sliced; the "normal" tag
				// takes regular damage, any other tag takes super damage.
				if (enemyState == LIVE && (sliceScript == null || !(sliceScript.isSlicingStarted))) {
					if (other.CompareTag("normal")) {
						enemyLifePoints -= PlayerHandler.SHURIKEN_DMG;
					} else {
						enemyLifePoints -= PlayerHandler.SUPER_SHURIKEN_DMG;
					}
					isEnemyDamaged = true;
					enemyDamagedTimer = 0;
					if (enemyLifePoints <= 0) {
						enemyState = DEAD;
						UnityEngine.Object.Destroy(objectCollider);
						AddScore(false);
						ScoreHandler.killsCount += 1;
						if (bonusScript != null) {
							bonusScript.GenerateBonus();
						}
						if (soulLinkEffectScript != null) {
							soulLinkEffectScript.Clear(enemyA2AuraRenderer);
						}
					}
				}
			} else if (otherLayer == StageHandler.BOMB) {
				// Bombs hurt in any state except DEAD, so a BORN enemy can also take bomb damage.
				if (enemyState != DEAD && (sliceScript == null || !(sliceScript.isSlicingStarted))) {
					enemyLifePoints -= PlayerHandler.BOMB_DMG;
					isEnemyDamaged = true;
					enemyDamagedTimer = 0;
					if (enemyLifePoints <= 0) {
						enemyState = DEAD;
						UnityEngine.Object.Destroy(objectCollider);
						AddScore(false);
						ScoreHandler.killsCount += 1;
						if (bonusScript != null) {
							bonusScript.GenerateBonus();
						}
						if (soulLinkEffectScript != null) {
							soulLinkEffectScript.Clear(enemyA2AuraRenderer);
						}
					}
				}
			} else if (otherLayer == StageHandler.PLAYER) {
				// A touch costs the player one life point and spawns a damage effect at the
				// player's position. Nothing happens if the player is in tiger mode, post-tiger
				// mode or already damaged.
				if (enemyState == LIVE && !(PlayerHandler.tigerModeOn) && !(PlayerHandler.isPlayerDamaged) && !(PlayerHandler.isPostTigerMode)) {
					PlayerHandler.lifePoints -= 1;
					PlayerHandler.isPlayerDamaged = true;
					AudioManager.PlaySoundFX(AudioManager.PLAYER_HIT);
					Vector3 pos = new Vector3(CameraHandler.camCurrentXPos - (PlayerHandler.DIST_FROM_CAM_X * 0.5f), PlayerHandler.playerCurrentYPos, StageHandler.STAGE_Z_POS);
					Transform damageEffect = (Transform)Instantiate(damageEffectPrefab, pos, damageEffectPrefab.rotation);
					damageEffect.parent = objectTransform.parent.parent;
				}
			} else if (otherLayer == StageHandler.PLAYER_TIGER) {
				// The tiger kills a LIVE enemy at once, whatever its hit points. Unlike shuriken
				// and bomb kills, this path creates no bonus. It adds TIGER_EAT_RECHARGE to the
				// tiger charge, capped at 1, and spawns a splat 0.07 ahead in x with a random y
				// offset of up to ±0.05.
				if (enemyState == LIVE) {
					enemyState = DEAD;
					UnityEngine.Object.Destroy(objectCollider);
					AddScore(false);
					ScoreHandler.killsCount += 1;
					if (soulLinkEffectScript != null) {
						soulLinkEffectScript.Clear(enemyA2AuraRenderer);
					}
					PlayerHandler.tigerCharge += PlayerHandler.TIGER_EAT_RECHARGE;
					if (PlayerHandler.tigerCharge > 1) {
						PlayerHandler.tigerCharge = 1;
					}
					float yRndOffset = UnityEngine.Random.Range(-0.05f, 0.05f);
					Vector3 effectPos = new Vector3(objectTransform.position.x + 0.07f, objectTransform.position.y + yRndOffset, objectTransform.position.z);
					Transform splatEffect = (Transform)Instantiate(splatEffectPrefab, effectPos, splatEffectPrefab.rotation);
					Vector3 splatPos = splatEffect.position;
					splatPos.z = StageHandler.STAGE_Z_POS;
					splatEffect.position = splatPos;
					splatEffect.parent = objectTransform.parent;
					AudioManager.PlaySoundFX(AudioManager.SQUASH);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the life left after subtracting the sword damage. If it is above zero, the enemy
	/// flashes and plays the hit sound. At zero or below, it clears the soul link, may drop a
	/// spear, spawns a splat and plays the squash sound. This method does not change enemyState.
	/// </summary>
	public virtual int SliceDamage ()
	{
		enemyLifePoints -= PlayerHandler.swordDamage;
		if (enemyLifePoints > 0) {
			isEnemyDamaged = true;
			enemyDamagedTimer = 0;
			AudioManager.PlaySoundFX(AudioManager.SWORD_HIT);
		} else {
			if (soulLinkEffectScript != null) {
				soulLinkEffectScript.Clear(enemyA2AuraRenderer);
			}
			if (enemyType == ENEMY_A3 && enemyBehaviour == ENEMY_BEHAVIOUR_A) {
				// Range with int bounds 1 and 101 gives 1..100. That makes the spear chance 50% on
				// rice fields, 75% on summer night town, and certain from cloudy mountains on.
				// Only A3 enemies with behaviour A can drop one.
				int randomChance = UnityEngine.Random.Range(1, 101);
				if ((StageHandler.currentStage == StageHandler.STAGE_RICE_FIELDS && randomChance > 50) || (StageHandler.currentStage == StageHandler.STAGE_SUMMER_NIGHT_TOWN && randomChance > 25) || StageHandler.currentStage >= StageHandler.STAGE_CLOUDY_MOUNTAINS) {
					isTenguSpearGenerated = true;
					Transform tenguSpear = (Transform)Instantiate(tenguSpearPrefab, objectTransform.position, tenguSpearPrefab.rotation);
					Vector3 tenguPos = tenguSpear.position;
					tenguPos.z = StageHandler.STAGE_Z_POS;
					tenguSpear.position = tenguPos;
					tenguSpear.parent = objectTransform.parent;
				}
			}
			Transform splatEffect = (Transform)Instantiate(splatEffectPrefab, objectTransform.position, splatEffectPrefab.rotation);
			Vector3 splatPos = splatEffect.position;
			splatPos.z = StageHandler.STAGE_Z_POS;
			splatEffect.position = splatPos;
			splatEffect.parent = objectTransform.parent;
			AudioManager.PlaySoundFX(AudioManager.SQUASH);
		}
		return enemyLifePoints;
	}
	
	public virtual void  AddScore ( bool doHit  )
	{
		int pointsAssigned = 0;
		// A kind not listed scores 0 points; doHit is passed to ComputeScore unchanged.
		if (enemyType == ENEMY_A1) {
			pointsAssigned = ENEMY_A1_SCORE;
		} else if (enemyType == ENEMY_A2) {
			pointsAssigned = ENEMY_A2_SCORE;
		} else if (enemyType == ENEMY_A3) {
			pointsAssigned = ENEMY_A3_SCORE;
		}
		ScoreHandler.ComputeScore(pointsAssigned, doHit);
	}
	
	float ComputeOrientedAngleFast (  Vector3 v1  ,   Vector3 v2  )
	{
		// Acos of the dot product gives the angle for unit vectors, and 57.29578 converts radians
		// to degrees. The Z sign of Cross(v2, v1) sets the direction: for v1=(0,1,0) and
		// v2=(1,0,0), the dot is 0, giving 90°, and the cross is (0,0,1), so the result is +90.
		// Angles under 0.001° return 0.
		float angle = 57.29578f * Mathf.Acos(Vector3.Dot(v1, v2));
		return Mathf.Abs(angle)>0.001f? (Vector3.Cross(v2, v1).z>=0? angle: -angle) : 0;
	}
	
	public virtual void  Main ()
	{
	}
	
}
