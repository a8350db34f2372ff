/*
 * Prepares a stage tile or breakable object and handles its visibility and damage. On Awake, a
 * loose slice piece (non-integral, zero slice count) is moved to the sliced layer and loses this
 * component. Any other element caches its parts and picks texture frames for the current stage.
 * Becoming visible enables the collider and, on the physics layer, starts the rigidbody falling.
 * Going off screen deactivates the object after a delay. Each slice lowers its life points and
 * plays a hit or crash sound chosen by its bonus type.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BasicElementHandler : MonoBehaviour
{
	public static int NONE = -1;
	public static int BASIC_TILE_LX = 0;
	public static int BASIC_TILE_RX = 1;
	public static int BASIC_TILE_MID = 2;
	public static int GHOST_TILE = 3;
	
	public static int ELEMENT_SCORE = 1;
	
	
	public int tileType = NONE;
	public int elementLifePoints = 1;
	
	private bool isVisible = false;
	
	public SliceHandler sliceScript;
	public BonusGeneratorHandler bonusScript;
	
	public Renderer lanternGlowRenderer;
	
	public MeshFilter objectMeshFilter;
	private Mesh objectMesh;
	
	private Transform objectTransform;
	private Renderer objectRenderer;
	private BoxCollider objectCollider;

	public virtual void Awake ()
	{
		// Removing the component here means the visibility and damage handlers below never run for
		// fragments, so their cached fields stay unset.
		if (sliceScript != null && !sliceScript.isIntegralPart && sliceScript.sliceCount == 0)
		{	
			if (this.gameObject.layer == StageHandler.SLICE_PHYSICS_ELEMENTS)
			{
				// Locks Z movement and X/Y rotation so the fragment moves only in the XY plane and
				// spins only around Z.
				this.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			}
			
			if (lanternGlowRenderer != null) lanternGlowRenderer.gameObject.SetActive(false);
			
			this.gameObject.layer = StageHandler.SLICED_ELEMENTS;
			this.enabled = false;
			// Destroy removes only this component, not the game object; disabling first stops
			// further callbacks before the destroy takes effect.
			Destroy(this);
		}
		else
		{
			// In Unity, MeshFilter.mesh gives this object its own mesh instance, so the UV edits
			// below do not change other tiles sharing the asset.
			if (objectMeshFilter != null) objectMesh = objectMeshFilter.mesh;
			
			objectTransform = this.transform;
			objectRenderer = this.renderer;
			
			// The cast assumes a BoxCollider; any other collider type throws here.
			if (this.collider != null) objectCollider = (BoxCollider)this.collider;

			// Only the LX, RX and MID tile types get new UVs; a ghost tile, or a stage not listed,
			// keeps the mesh's existing UVs.
			if (tileType != NONE)
			{
				if (StageHandler.currentStage == StageHandler.STAGE_BAMBOO_FOREST || StageHandler.currentStage == StageHandler.STAGE_CLOUDY_MOUNTAINS)
				{
					if (tileType == BASIC_TILE_LX)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_02;
					}
					else if (tileType == BASIC_TILE_RX)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_11;
					}
					else if (tileType == BASIC_TILE_MID)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_06;
					}
				}
				else if (StageHandler.currentStage == StageHandler.STAGE_RICE_FIELDS)
				{
					// The upper bound is exclusive, so values run 0 to 100; 0 to 40 (41 of 101,
					// about 41%) reuse the bamboo frames, and the rest use the alternate set.
					var tileChoice = UnityEngine.Random.Range(0, 101);
					
					if (tileChoice <= 40)
					{
						if (tileType == BASIC_TILE_LX)
						{
							objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_02;
						}
						else if (tileType == BASIC_TILE_RX)
						{
							objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_11;
						}
						else if (tileType == BASIC_TILE_MID)
						{
							objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_06;
						}
					}
					else
					{
						if (tileType == BASIC_TILE_LX)
						{
							objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_03;
						}
						else if (tileType == BASIC_TILE_RX)
						{
							objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_13;
						}
						else if (tileType == BASIC_TILE_MID)
						{
							objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_07;
						}	
					}
				}
				else if (StageHandler.currentStage == StageHandler.STAGE_SUMMER_NIGHT_TOWN)
				{
					if (tileType == BASIC_TILE_LX)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_01;
					}
					else if (tileType == BASIC_TILE_RX)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_09;
					}
					else if (tileType == BASIC_TILE_MID)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_05;
					}
				}
				else if (StageHandler.currentStage == StageHandler.STAGE_GREAT_SHRINE)
				{
					if (tileType == BASIC_TILE_LX)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_04;
					}
					else if (tileType == BASIC_TILE_RX)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_15;
					}
					else if (tileType == BASIC_TILE_MID)
					{
						objectMesh.uv = SpriteInfo.SPRITE_X16_FRAME_08;
					}
				}
			}
			
			if (lanternGlowRenderer != null)
			{
				// The lantern glow is hidden on the rice fields and cloudy mountains stages.
				if (StageHandler.currentStage == StageHandler.STAGE_RICE_FIELDS || StageHandler.currentStage == StageHandler.STAGE_CLOUDY_MOUNTAINS)
				{
					lanternGlowRenderer.gameObject.SetActive(false);
				}
			}
		}
	}

	public virtual void OnBecameVisible ()
	{
		// The flag is never cleared, so the collider and physics are switched on only at the first
		// appearance.
		if (!isVisible)
		{
			isVisible = true;
			
			if (objectCollider != null)
			{
				objectCollider.enabled = true;
				
				if (this.gameObject.layer == StageHandler.SLICE_PHYSICS_ELEMENTS)
				{
					Rigidbody currentRigidbody = this.rigidbody;
					currentRigidbody.WakeUp();
					// Gravity on and non-kinematic makes the body fall under physics from now on.
					currentRigidbody.useGravity = true;
					currentRigidbody.isKinematic = false;
				} 
			}
		}
	}
	
	public virtual IEnumerator OnBecameInvisible ()
	{
		// After the delay, the check skips deactivation if the renderer came back into view
		// meanwhile.
		yield return new WaitForSeconds(CameraHandler.CAM_DEALLOC_TTL);
		
		if (objectRenderer.isVisible) yield break;
		
		this.gameObject.SetActive(false);
		
		if (bonusScript != null) bonusScript.ClearBonusGenerator();
	}
	
	
	
	public virtual int SliceDamage ()
	{
		// Example: with 3 life points and sword damage 1, the result is 2 and the hit sound plays;
		// at 1 point the result is 0 and the crash branch runs. The returned value can be
		// negative.
		elementLifePoints -= PlayerHandler.swordDamage;
		
		if (elementLifePoints <= 0)
		{
			if (lanternGlowRenderer != null) lanternGlowRenderer.gameObject.SetActive(false);
			
			// Bonus types not listed play no crash sound; without a bonus script, only a ghost
			// tile plays one.
			if (bonusScript != null)
			{
				if (bonusScript.objectType == BonusGeneratorHandler.BAMBOO)
				{
					AudioManager.PlaySoundFX(AudioManager.CRASH_BAMBOO);
				}
				else if (bonusScript.objectType == BonusGeneratorHandler.CHEST)
				{
					AudioManager.PlaySoundFX(AudioManager.CRASH_CHEST);
				}
				else if (bonusScript.objectType == BonusGeneratorHandler.HOUSE)
				{
					AudioManager.PlaySoundFX(AudioManager.CRASH_HOUSE);
				}
				else if (bonusScript.objectType == BonusGeneratorHandler.LANTERN || bonusScript.objectType == BonusGeneratorHandler.STONE || bonusScript.objectType == BonusGeneratorHandler.FOX_STATUE || bonusScript.objectType == BonusGeneratorHandler.SHRINE_COLUMN)
				{
					AudioManager.PlaySoundFX(AudioManager.CRASH_STONE);
				}
				else if (bonusScript.objectType == BonusGeneratorHandler.SAKURA_TREE || bonusScript.objectType == BonusGeneratorHandler.BONSAI_TREE)
				{
					AudioManager.PlaySoundFX(AudioManager.CRASH_TREE);
				}
			}
			else if (tileType == GHOST_TILE)
			{
				AudioManager.PlaySoundFX(AudioManager.CRASH_CHEST);
			}
		}
		else 
		{	
			AudioManager.PlaySoundFX(AudioManager.SWORD_HIT);
		}
		
		return elementLifePoints;
	}
	
	public virtual void AddScore ()
	{
		ScoreHandler.ComputeScore(ELEMENT_SCORE, true);
	}
	
	public virtual void Main(){}
}
