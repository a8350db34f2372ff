/*
 * Splits a sliceable object into two physics-driven pieces when a slice is reported, and runs the
 * lifecycle of both the original and its pieces. SliceObject first asks an attached damage
 * component how much life is left. A wounded target only gets a hit effect. A finished one is
 * cloned twice, and CalculateSliceDirection rebuilds the clones' meshes and box colliders from the
 * slice angle before the score, sound and bonus hooks fire. Each clone carries this same
 * component, so its Update waits, fades it out and then destroys or deactivates it. On an original
 * with autoRegen set, Update later fades the hidden original back in and restores its slice
 * charge.
 */
using UnityEngine;

[System.Serializable]
public class SliceHandler : MonoBehaviour
{
	/// <summary>
	/// State codes held in sliceState. Being static, they are shared by every instance.
	/// </summary>
	[System.NonSerialized]
	public static int LIVE_OBJECT			= 0;
	[System.NonSerialized]
	public static int SLICED_OBJECT			= 1;
	[System.NonSerialized]
	public static int FADING_OBJECT			= 2;
	[System.NonSerialized]
	public static int REGENERATING_OBJECT	= 3;
	/// <summary>
	/// Timing constants in seconds: the minimum gap between accepted slices, how long a piece stays
	/// opaque before fading, and how long a regenerating original stays hidden.
	/// </summary>
	[System.NonSerialized]
	public static float SLICE_TTL			= 0.2f;
	[System.NonSerialized]
	public static float FINAL_PARTS_TTL		= 0.25f;
	[System.NonSerialized]
	public static float INTEGRAL_PART_TTL	= 1f;

	/// <summary>
	/// Slice charges left. SliceObject refuses at zero, takes one per accepted slice and hands it
	/// back when the hit only wounds. Awake clamps it to at most 1.
	/// </summary>
	public int sliceCount					= 1;
	public int sliceState					= LIVE_OBJECT;
	public Color sliceColor					= new Color(1f, 1f, 1f, 1f);
	public bool autoDestruct;
	public bool autoRegen;
	/// <summary>
	/// True for the object being sliced. SliceObject clears it while cloning, so the copies start
	/// as pieces that fade and vanish, then restores it on the original.
	/// </summary>
	public bool isIntegralPart				= true;
	/// <summary>
	/// Set while a slice is being handled and left set after a split, so regeneration knows a
	/// charge was spent.
	/// </summary>
	public bool isSlicingStarted;

	/// <summary>
	/// Advanced by Update with the capped frame time. sliceTimer instead uses the raw frame time
	/// and gates SliceObject.
	/// </summary>
	private float finalPartsTimer;
	private float integralPartTimer;
	private float sliceTimer;
	/// <summary>
	/// Last accepted slice direction, read by CalculateSliceDirection.
	/// </summary>
	private Vector3 sliceVector				= new Vector3(0, 0, 0);

	/// <summary>
	/// Optional behaviours found on the same object in Awake. SliceObject checks them in fixed
	/// orders to pick damage, scoring and UV handling.
	/// </summary>
	public EnemyTerrestrial enemyTScript;
	public EnemyAerial enemyAScript;
	public BasicElementHandler element01Script;
	public EmittedElementHandler element02Script;
	public TenguSpear spearScript;
	public BonusGeneratorHandler bonusScript;

	private Transform slicerTransform;
	private Transform objectTransform;
	private Renderer objectRenderer;
	private Rigidbody objectRigidbody;
	private BoxCollider objectCollider;

	/// <summary>
	/// Effect spawned at the cut, turned to the slice angle and tinted by sword damage.
	/// </summary>
	public Transform sliceEffectPrefab;

	/// <summary>
	/// Runs on the original and again on every clone made by SliceObject, so each copy caches its
	/// own components.
	/// </summary>
	public void Awake () {
		//Clean Slice cache
		slicerTransform			= StageHandler.slicerTransform;
		objectTransform			= transform;
		objectRenderer			= renderer;
		objectCollider			= collider 					as BoxCollider;
		objectRigidbody			= rigidbody;
		
		//Reuse Slice cache
		enemyTScript			= GetComponent(typeof(EnemyTerrestrial))		as EnemyTerrestrial;
		enemyAScript            = GetComponent(typeof(EnemyAerial))				as EnemyAerial;
		element01Script			= GetComponent(typeof(BasicElementHandler))		as BasicElementHandler;
		element02Script			= GetComponent(typeof(EmittedElementHandler))	as EmittedElementHandler;
		spearScript				= GetComponent(typeof(TenguSpear))				as TenguSpear;
		bonusScript				= GetComponent(typeof(BonusGeneratorHandler))	as BonusGeneratorHandler;
	
		// Limits each object to one charge.
		if(sliceCount > 1)
			sliceCount			= 1;
		
		// A clone made from the last charge copies isIntegralPart false and sliceCount 0, so its
		// own bonus generator is cleared.
		if(!isIntegralPart && sliceCount == 0 && bonusScript != null)
			bonusScript.ClearBonusGenerator();
	}

	/// <summary>
	/// Clones copy sliceState as SLICED_OBJECT and isSlicingStarted as true from the moment they
	/// were made. This reset turns them into live pieces, so Update starts their countdown.
	/// </summary>
	public void Start () {
		sliceState					= LIVE_OBJECT;
		isSlicingStarted			= false;
		finalPartsTimer				= 0;	
		integralPartTimer			= 0;
    }

	public void Update () {
		if(LoopHandler.gameInPause)
			return;
						
		// Frame time is capped at 0.0625 s so one long frame cannot skip most of a wait or fade.
		// For example, a 0.2 s hitch advances timers and alpha as if only 0.0625 s had passed.
		float localTimerTime	= Time.deltaTime;
		
	    if(localTimerTime > 0.0625f)
        	localTimerTime = 0.0625f;
        
		// Uncapped, so a long frame counts fully toward the SLICE_TTL gap.
		sliceTimer 			+= Time.deltaTime;
		
		Color objectColor;
		
	    // Piece path: a live piece stays opaque for FINAL_PARTS_TTL, then switches to fading.
	    if(sliceState == LIVE_OBJECT && !isIntegralPart) {
	        finalPartsTimer += localTimerTime;
			
	        if(finalPartsTimer >= FINAL_PARTS_TTL)
	            sliceState = FADING_OBJECT;
		}
		
	    else if(sliceState == FADING_OBJECT && !isIntegralPart) {
	       	// Alpha drops by twice the capped frame time, so a fully opaque piece fades in about
	       	// 0.5 s, roughly 0.033 per frame at 60 fps.
	       	objectColor								= objectRenderer.material.color;
	       	objectColor.a 							-= localTimerTime * 2;
	       	objectRenderer.material.color			= objectColor;
	       	
	       	// Pinned to exactly 0, since the subtraction can go below it, before the piece is
	       	// removed.
	       	if(objectRenderer.material.color.a <= 0) {
	       		objectColor							= objectRenderer.material.color;
	       		objectColor.a 						= 0;
	       		objectRenderer.material.color		= objectColor;
 	 	    
	       		if(autoDestruct)
	       			Destroy(gameObject);
	       		
    	    	else
    	    		gameObject.active					= false;
    	   	}
		}
				
		// Original path, evaluated independently of the chain above. A sliced original with
		// autoRegen stays hidden for INTEGRAL_PART_TTL, then begins to regenerate.
		if(sliceState == SLICED_OBJECT && autoRegen) { 
			integralPartTimer += localTimerTime;
			
			if(integralPartTimer >= INTEGRAL_PART_TTL)
				sliceState = REGENERATING_OBJECT;
		}
		
		else if(sliceState == REGENERATING_OBJECT && autoRegen && integralPartTimer >= INTEGRAL_PART_TTL) {
			// Fades in at the same rate pieces fade out, about 0.5 s from alpha 0 to 1.
			objectColor								= objectRenderer.material.color;
			objectColor.a 							+= localTimerTime * 2;
			objectRenderer.material.color			= objectColor;
			
			if(objectRenderer.material.color.a >= 1) {			
				// Gives back the charge spent by the split, so the object can be sliced again.
				if(isSlicingStarted)
					sliceCount++;
				
				sliceState			= LIVE_OBJECT;
				isSlicingStarted	= false;
				finalPartsTimer		= 0;	
				integralPartTimer   = 0;
				
				objectColor						= objectRenderer.material.color;
				objectColor.a					= 1;
				objectRenderer.material.color	= objectColor;
				
				// Reverses the hiding done at the end of SliceObject so the original collides
				// again.
				objectCollider.enabled = true;
				objectRigidbody.WakeUp();
				objectRigidbody.detectCollisions = true;
				
			}
		}
	}
	
	/// <summary>
	/// Turns the component back on, including after SliceObject disabled it for an emitted element.
	/// </summary>
	public void OnBecameVisible () {
		enabled = true;
	}
	
	public void OnBecameInvisible (){
		// Originals are kept when off screen; only pieces are removed.
		if(isIntegralPart)
			return;
		
		if(autoDestruct)
    		Destroy(gameObject);
    		
    	else
    		gameObject.active = false;
	}	
	
	/// <summary>
	/// The angle math below treats sliceVec as a unit vector.
	/// </summary>
	public void SliceObject (Vector3 sliceVec){
		// Ignored while already sliced or mid-slice, with no charges left, or within SLICE_TTL of
		// the last accepted slice. sliceTimer starts at 0, so a new object also ignores slices for
		// its first 0.2 s.
		if(sliceState == SLICED_OBJECT || isSlicingStarted || sliceCount == 0 || sliceTimer <= SLICE_TTL)
			return;
		
		// The charge is taken up front and handed back on the wound paths below.
		sliceCount--;
		isSlicingStarted	= true;
		// Reset, so time that built up while idle does not let several slices through at once.
		sliceTimer			= 0;
    	sliceVector			= sliceVec;
   		
   		float angle;
   		Transform tmpTransform;
   		int remainingLifePoints;
   		
   		// At most one of the three damage components is asked, in this order. Objects with only
   		// element02Script or spearScript go straight to splitting.
   		if(enemyTScript != null) {
   			remainingLifePoints = enemyTScript.SliceDamage();
   			
   			// A positive remaining life means the hit only wounds the target. The effect is shown,
   			// the slice charge and the flag are given back, and nothing is split or scored.
   			if(remainingLifePoints > 0) {
				angle = ComputeOrientedAngleFast(sliceVector, objectTransform.up);

			  	// The effect takes the object's rotation with the signed slice angle subtracted
			  	// from its z.
			  	tmpTransform = Instantiate(sliceEffectPrefab, objectTransform.position, objectTransform.rotation) as Transform;
		    	tmpTransform.parent = objectTransform.parent;
				tmpTransform.localEulerAngles = new Vector3(objectTransform.localEulerAngles.x, objectTransform.localEulerAngles.y, objectTransform.localEulerAngles.z - angle);
				
				// Normal sword damage tints the effect cyan and super sword damage uses a fixed
				// color. Any other value keeps the prefab's color.
				if(PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
					tmpTransform.renderer.material.color 	= Color.cyan;
					
				else if(PlayerHandler.swordDamage == PlayerHandler.SUPER_SWORD_DMG)
					tmpTransform.renderer.material.color 	= new Color(0.874f, 0.611f, 0.086f);
					
				sliceCount++;
				isSlicingStarted = false;
				return;
			}
		}
		else if(enemyAScript != null) {
			// Same wound check and hit effect as the terrestrial branch, for an aerial enemy.
			remainingLifePoints = enemyAScript.SliceDamage();
			
			if(remainingLifePoints > 0) {			
				angle = ComputeOrientedAngleFast(sliceVector, objectTransform.up);

			  	tmpTransform = Instantiate(sliceEffectPrefab, objectTransform.position, objectTransform.rotation) as Transform;
		    	tmpTransform.parent = objectTransform.parent;
				tmpTransform.localEulerAngles = new Vector3(objectTransform.localEulerAngles.x, objectTransform.localEulerAngles.y, objectTransform.localEulerAngles.z - angle);
				
				if(PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
					tmpTransform.renderer.material.color 	= Color.cyan;
					
				else if(PlayerHandler.swordDamage == PlayerHandler.SUPER_SWORD_DMG)
					tmpTransform.renderer.material.color 	= new Color(0.874f, 0.611f, 0.086f);
					
				sliceCount++;
				isSlicingStarted = false;
				return;
			}
		}
		else if(element01Script != null) {
			// Same check for a basic element. A result of zero or less falls through to the split.
			remainingLifePoints = element01Script.SliceDamage();
			
			if(remainingLifePoints > 0) {				
				angle = ComputeOrientedAngleFast(sliceVector, objectTransform.up);

			  	tmpTransform = Instantiate(sliceEffectPrefab, objectTransform.position, objectTransform.rotation) as Transform;
		    	tmpTransform.parent = objectTransform.parent;
				tmpTransform.localEulerAngles = new Vector3(objectTransform.localEulerAngles.x, objectTransform.localEulerAngles.y, objectTransform.localEulerAngles.z - angle);
				
				if(PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
					tmpTransform.renderer.material.color 	= Color.cyan;
					
				else if(PlayerHandler.swordDamage == PlayerHandler.SUPER_SWORD_DMG)
					tmpTransform.renderer.material.color 	= new Color(0.874f, 0.611f, 0.086f);
				
				sliceCount++;
				isSlicingStarted = false;
				return;
			}
		}
		
		// Set before cloning so the clones copy it; their Start resets it to LIVE_OBJECT.
		sliceState					= SLICED_OBJECT;
		
		// Both flags are cleared only around the Instantiate calls below, so the copies become
		// non-regenerating pieces. They are restored on the original afterwards.
		bool isIntegralPartTmp		= isIntegralPart;
		isIntegralPart				= false;
		
		bool autoRegenTmp			= autoRegen;
		autoRegen					= false;
		
		//Duplicate the object
	    Transform objectUpperPart			= Instantiate(objectTransform, objectTransform.position, Quaternion.identity) as Transform;
	    Transform objectLowerPart			= Instantiate(objectTransform, objectTransform.position, Quaternion.identity) as Transform;
	    objectUpperPart.parent 				= objectTransform.parent;
	    objectLowerPart.parent 				= objectTransform.parent;
	    
	    //Use the object cache
		Renderer objectUpperRenderer		= objectUpperPart.renderer;
		Renderer objectLowerRenderer 		= objectLowerPart.renderer;
		// The copies are forced visible and opaque whatever the original's current alpha or
		// renderer state.
		objectUpperRenderer.enabled 		= true;
		objectLowerRenderer.enabled 		= true;
		objectUpperRenderer.material.color 	= new Color(1, 1, 1, 1);
		objectLowerRenderer.material.color 	= new Color(1, 1, 1, 1);

		BoxCollider objectUpperCollider		= objectUpperPart.collider 	as BoxCollider;
		BoxCollider objectLowerCollider		= objectLowerPart.collider 	as BoxCollider;
		objectUpperCollider.enabled			= true;
		objectLowerCollider.enabled			= true;
		// Both halves collide as solid bodies and fall under gravity, whatever the original's
		// collider and body settings were.
		objectUpperCollider.isTrigger		= false;
		objectLowerCollider.isTrigger		= false;
		
		Rigidbody objectUpperRigidbody		= objectUpperPart.rigidbody;
		Rigidbody objectLowerRigidbody		= objectLowerPart.rigidbody;
		objectUpperRigidbody.WakeUp();
		objectUpperRigidbody.detectCollisions		= true;
		objectUpperRigidbody.collisionDetectionMode	= CollisionDetectionMode.Discrete;
		objectUpperRigidbody.isKinematic			= false;
		objectUpperRigidbody.useGravity				= true;
		objectLowerRigidbody.WakeUp();
		objectLowerRigidbody.detectCollisions		= true;
		objectLowerRigidbody.collisionDetectionMode	= CollisionDetectionMode.Discrete;
		objectLowerRigidbody.isKinematic			= false;	
		objectLowerRigidbody.useGravity				= true;
				
	    MeshFilter objectUpperMeshFilter			= objectUpperPart.GetComponent(typeof(MeshFilter))	as MeshFilter;
	    MeshFilter objectLowerMeshFilter			= objectLowerPart.GetComponent(typeof(MeshFilter))	as MeshFilter;
	    // MeshFilter.mesh gives each copy its own mesh instance, so clearing and refilling it
	    // leaves the original's shared mesh untouched.
	    Mesh objectUpperMesh						= objectUpperMeshFilter.mesh;
	    Mesh objectLowerMesh						= objectLowerMeshFilter.mesh;
	    objectUpperMesh.Clear();
	    objectLowerMesh.Clear();
	    
	    CalculateSliceDirection(objectUpperPart, objectLowerPart, objectUpperMesh, objectLowerMesh, objectUpperCollider, objectLowerCollider);
		
		// Only the original's local z rotation is carried over; x and y are zeroed.
		objectUpperPart.localEulerAngles			= new Vector3(0, 0, objectTransform.localEulerAngles.z);
		objectLowerPart.localEulerAngles			= new Vector3(0, 0, objectTransform.localEulerAngles.z);
		
		// Opposite pushes along the original's right axis and opposite torques about its forward
		// axis drive the halves apart and spin them in opposite directions.
		objectUpperRigidbody.AddRelativeForce(objectTransform.right				* 20, ForceMode.Force);
		objectLowerRigidbody.AddRelativeForce(-objectTransform.right			* 20, ForceMode.Force);
		objectUpperRigidbody.AddRelativeTorque(-objectTransform.forward			* 10, ForceMode.Force);
		objectLowerRigidbody.AddRelativeTorque(objectTransform.forward			* 10, ForceMode.Force);
						
		isIntegralPart 								= isIntegralPartTmp;
        autoRegen          							= autoRegenTmp;
		
			
		// The score goes to the first attached component in this order. With none of them, a sword
		// hit sound plays instead.
		if(enemyTScript != null)
			enemyTScript.AddScore(true);
			
		else if(enemyAScript != null)
			enemyAScript.AddScore(true);
			
		else if(element01Script != null)
			element01Script.AddScore();
			
		else if(element02Script != null)
			element02Script.AddScore();

		else if(spearScript != null)
			spearScript.AddScore(true);
			
				
		else
			AudioManager.PlaySoundFX(AudioManager.SWORD_HIT);				
		
		if(bonusScript != null)
			bonusScript.GenerateBonus();
		
		// Regenerating originals and emitted elements are hidden but left active so Update can
		// bring a regenerating one back. Emitted elements also stop updating until OnBecameVisible
		// re-enables them, while any other object is deactivated outright.
		if(autoRegen || element02Script != null) {
			Color objectColor				= objectRenderer.material.color;
			objectColor.a					= 0;
			objectRenderer.material.color	= objectColor;
			
			objectCollider.enabled = false;
			objectRigidbody.Sleep();
			objectRigidbody.detectCollisions = false;

			if(element02Script != null)
				enabled = false;
		}
		else	
			gameObject.active 				= false;
	}
	
	/// <summary>
	/// Picks one of four cut shapes from the slice angle and fills both meshes from shared vertex,
	/// UV and triangle arrays. It then splits the box colliders to match and spawns the cut effect.
	/// </summary>
	private void CalculateSliceDirection(Transform objectPart01, Transform objectPart02, Mesh mesh01, Mesh mesh02, BoxCollider boxCollider01, BoxCollider boxCollider02) {
		// Signed angle in [-180, 180]. tangle is its absolute value, used for the vertical and
		// horizontal bands, which do not depend on sign.
		float angle		= ComputeOrientedAngleFast(sliceVector, objectTransform.up);
		float tangle	= angle;
		
		if(tangle < 0)
			tangle	= -angle;
		
		Transform tmpTransform 			= Instantiate(sliceEffectPrefab, objectTransform.position, objectTransform.rotation) as Transform;
    	tmpTransform.parent 			= objectTransform.parent;
		tmpTransform.localEulerAngles = new Vector3(objectTransform.localEulerAngles.x, objectTransform.localEulerAngles.y, objectTransform.localEulerAngles.z - angle);
		
		if(PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
			tmpTransform.renderer.material.color 	= Color.cyan;
			
		else if(PlayerHandler.swordDamage == PlayerHandler.SUPER_SWORD_DMG)
			tmpTransform.renderer.material.color 	= new Color(0.874f, 0.611f, 0.086f);
			
		Vector3 colliderSize01;
		Vector3 colliderSize02;
		Vector3 colliderCenter01;
		Vector3 colliderCenter02;

		// Vertical
		if((tangle >= 0 && tangle <= 22.5f) || (tangle >= 157.5f && tangle <= 202.5f)) {
			

			mesh01.vertices = StageHandler.verticalSliceAVertices;
			
			// Objects with no enemy script use the stage's texture coordinates. Enemies use the
			// SPRITE_X8_FRAME_01 sets, or SPRITE_X8_FRAME_07 only for a non-ENEMY_A2 aerial enemy
			// with isTenguSpearGenerated set. Everything else, such as ENEMY_T2 or ENEMY_A2, uses
			// SPRITE_X4.
			if(enemyTScript == null && enemyAScript == null)
				mesh01.uv = StageHandler.verticalSliceATexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_A;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_07_VERT_SLICE_A;
				
			else                                                           
				mesh01.uv = SpriteInfo.SPRITE_X4_FRAME_01_VERT_SLICE_A;
				
			mesh01.triangles = StageHandler.verticalSliceATriangles;
			
			
			mesh02.vertices = StageHandler.verticalSliceBVertices;
			
			if(enemyTScript == null && enemyAScript == null)
				mesh02.uv = StageHandler.verticalSliceBTexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2)  || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_01_VERT_SLICE_B;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_07_VERT_SLICE_B;
				
			else                                                           
				mesh02.uv = SpriteInfo.SPRITE_X4_FRAME_01_VERT_SLICE_B;
				
			mesh02.triangles = StageHandler.verticalSliceBTriangles;
			
				
			// Each half keeps half the width, shifted by a quarter of the original width. A size.x
			// of 2 centered at 0 becomes size 1 at -0.5 for part 1 and +0.5 for part 2.
			colliderSize01 = boxCollider01.size;
			colliderSize01.x = colliderSize01.x * 0.5f;
			boxCollider01.size = colliderSize01;
			colliderSize02 = boxCollider02.size;
			colliderSize02.x = colliderSize02.x * 0.5f;
			boxCollider02.size = colliderSize02;
			
	       	colliderCenter01 = boxCollider01.center;
	       	colliderCenter01.x = colliderCenter01.x - boxCollider01.size.x * 0.5f;
	       	boxCollider01.center = colliderCenter01;
	       	colliderCenter02 = boxCollider02.center;
	       	colliderCenter02.x = colliderCenter02.x + boxCollider02.size.x * 0.5f;
	       	boxCollider02.center = colliderCenter02;
		}
		
		
		// Horizontal
		else if((tangle >= 67.5f && tangle <= 112.5f)) {

			mesh01.vertices = StageHandler.horizontalSliceAVertices;
			
			if(enemyTScript == null && enemyAScript == null)
				mesh01.uv = StageHandler.horizontalSliceATexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_A;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_07_HORI_SLICE_A;
				
			else                                                           
				mesh01.uv = SpriteInfo.SPRITE_X4_FRAME_01_HORI_SLICE_A;
				
			mesh01.triangles = StageHandler.horizontalSliceATriangles;
			
			
			mesh02.vertices = StageHandler.horizontalSliceBVertices;
			
			if(enemyTScript == null && enemyAScript == null)
				mesh02.uv = StageHandler.horizontalSliceBTexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_01_HORI_SLICE_B;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_07_HORI_SLICE_B;
				
			else                                                           
				mesh02.uv = SpriteInfo.SPRITE_X4_FRAME_01_HORI_SLICE_B;
				
			mesh02.triangles = StageHandler.horizontalSliceBTriangles;
			
			
			colliderSize01 = boxCollider01.size;
			colliderSize01.y = colliderSize01.y * 0.5f;
			boxCollider01.size = colliderSize01;
			colliderSize02 = boxCollider02.size;
			colliderSize02.y = colliderSize02.y * 0.5f;
			boxCollider02.size = colliderSize02;
			
	       	colliderCenter01 = boxCollider01.center;
	       	colliderCenter01.y = colliderCenter01.y + boxCollider01.size.y * 0.5f;
	       	boxCollider01.center = colliderCenter01;
	       	colliderCenter02 = boxCollider02.center;
	       	colliderCenter02.y = colliderCenter02.y - boxCollider02.size.y * 0.5f;
	       	boxCollider02.center = colliderCenter02;
		}
		
		
		//Diagonal
		else if((angle >= 22.5f && angle <= 67.5f) || (angle >= -157.5f && angle <= -112.5f)) {

			mesh01.vertices = StageHandler.diagonal1SliceAVertices;
			
			if(enemyTScript == null && enemyAScript == null)
				mesh01.uv = StageHandler.diagonal1SliceATexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_A;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_07_DIALX_SLICE_A;
				
			else                                                           
				mesh01.uv = SpriteInfo.SPRITE_X4_FRAME_01_DIALX_SLICE_A;
				
			mesh01.triangles = StageHandler.diagonal1SliceATriangles;
			
			
			mesh02.vertices = StageHandler.diagonal1SliceBVertices;
			
			if(enemyTScript == null && enemyAScript == null)
				mesh02.uv = StageHandler.diagonal1SliceBTexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_01_DIALX_SLICE_B;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_07_DIALX_SLICE_B;
				
			else                                                           
				mesh02.uv = SpriteInfo.SPRITE_X4_FRAME_01_DIALX_SLICE_B;
				
			mesh02.triangles = StageHandler.diagonal1SliceBTriangles;
			
			
			// Diagonal cuts split the colliders along x exactly as the vertical case does.
			colliderSize01 = boxCollider01.size;
			colliderSize01.x = colliderSize01.x * 0.5f;
			boxCollider01.size = colliderSize01;
			colliderSize02 = boxCollider02.size;
			colliderSize02.x = colliderSize02.x * 0.5f;
			boxCollider02.size = colliderSize02;
			
	       	colliderCenter01 = boxCollider01.center;
	       	colliderCenter01.x = colliderCenter01.x - boxCollider01.size.x * 0.5f;
	       	boxCollider01.center = colliderCenter01;
	       	colliderCenter02 = boxCollider02.center;
	       	colliderCenter02.x = colliderCenter02.x + boxCollider02.size.x * 0.5f;
	       	boxCollider02.center = colliderCenter02;
		}
		
		
		else {

			// Remaining angles, -67.5 to -22.5 and 112.5 to 157.5, which mirror the branch above.
			mesh01.vertices = StageHandler.diagonal2SliceAVertices;
			
			if(enemyTScript == null && enemyAScript == null)
				mesh01.uv = StageHandler.diagonal2SliceATexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_A;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh01.uv = SpriteInfo.SPRITE_X8_FRAME_07_DIARX_SLICE_A;
				
			else                                                           
				mesh01.uv = SpriteInfo.SPRITE_X4_FRAME_01_DIARX_SLICE_A;
				
			mesh01.triangles = StageHandler.diagonal2SliceATriangles;
			
			
			mesh02.vertices = StageHandler.diagonal2SliceBVertices;
			
			if(enemyTScript == null && enemyAScript == null)
				mesh02.uv = StageHandler.diagonal2SliceBTexCoords;
			
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && !enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_01_DIARX_SLICE_B;
				
			else if((enemyTScript != null && enemyTScript.enemyType != EnemyTerrestrial.ENEMY_T2) || (enemyAScript != null && enemyAScript.enemyType != EnemyAerial.ENEMY_A2 && enemyAScript.isTenguSpearGenerated))
				mesh02.uv = SpriteInfo.SPRITE_X8_FRAME_07_DIARX_SLICE_B;

			else                                                           
				mesh02.uv = SpriteInfo.SPRITE_X4_FRAME_01_DIARX_SLICE_B;
				
			mesh02.triangles = StageHandler.diagonal2SliceBTriangles;
			
			
			colliderSize01 = boxCollider01.size;
			colliderSize01.x = colliderSize01.x * 0.5f;
			boxCollider01.size = colliderSize01;
			colliderSize02 = boxCollider02.size;
			colliderSize02.x = colliderSize02.x * 0.5f;
			boxCollider02.size = colliderSize02;
			
	       	colliderCenter01 = boxCollider01.center;
	       	colliderCenter01.x = colliderCenter01.x - boxCollider01.size.x * 0.5f;
	       	boxCollider01.center = colliderCenter01;
	       	colliderCenter02 = boxCollider02.center;
	       	colliderCenter02.x = colliderCenter02.x + boxCollider02.size.x * 0.5f;
	       	boxCollider02.center = colliderCenter02;
		}
	}
	
	/// <summary>
	/// Signed angle in degrees from v2 to v1 about the z axis. The Acos of the dot product equals
	/// the angle only when both vectors have unit length.
	/// </summary>
	private float ComputeOrientedAngleFast(Vector3 v1, Vector3 v2) {
		// Holds the unsigned angle in radians, from 0 to pi.
		float cosAngle = Mathf.Acos(Vector3.Dot(v1, v2));
		float angle    = Mathf.Rad2Deg * cosAngle;
		
		float absAngle = Mathf.Abs(angle);
		// Angles under 0.001 degrees return 0. Because the test is a negated comparison, a NaN
		// from Acos also returns 0.
		if (!(absAngle > 0.001f))
			return 0;

		// The z of the cross product gives the turn direction. For v2 up (0,1,0) and v1 right
		// (1,0,0) it is -1, so the result is -90 and CalculateSliceDirection picks the horizontal
		// cut.
		cosAngle = Vector3.Cross(v2, v1).z;
		if (cosAngle < 0)
			angle = -angle;
		return angle;
	}
}
