/*
 * Fills a newly spawned platform with randomly chosen scenery, spiked hazards and enemies, laid
 * out left to right along the top edge of its box collider. Start runs as a coroutine. It first
 * checks the StageHandler start and end flags, then works out the collider's top-left, top-middle
 * and top-right points. It walks a cursor across them placing decor by weighted random picks, then
 * resets the cursor and walks again placing enemies, yielding a frame after each placed decor item
 * and after each enemy step. The static last-spike and last-spear x positions are shared by every
 * platform, so spacing rules carry across platform boundaries; ghost platforms skip decor, get no
 * T04 enemies and lose their collider's GameObject at the end.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlatformHandler : MonoBehaviour
{
	/// <summary>
	/// Cap on the total enemy count after the per-type counts are drawn; the trimming loop in Start
	/// removes one enemy at a time until the sum is no longer above this.
	/// </summary>
	public int maxEnemyCount;

	/// <summary>
	/// When set, the decor pass never runs, the T04 count is forced to zero, and the collider's
	/// GameObject is destroyed after CameraHandler.CAM_DEALLOC_TTL once enemy placement ends.
	/// </summary>
	public bool isGhostPlatform;
	
	/// <summary>
	/// Walking cursor on the platform's top surface; it marks where the next element's left edge
	/// goes and is reset to startPoint before each of the two passes.
	/// </summary>
	private Vector2 currentPointer = new Vector2(0f, 0f);
	/// <summary>
	/// Top-left, top-centre and top-right of the collider in world space, filled in by Start before
	/// either pass.
	/// </summary>
	private Vector2 startPoint = new Vector2(0f, 0f);
	private Vector2 midPoint = new Vector2(0f, 0f);
	private Vector2 endPoint = new Vector2(0f, 0f);
	
	private float platformWidth;
	private float platformHeight;
	
	/// <summary>
	/// Right edge x of the last spiked brick placed by any platform; a new spike is only eligible
	/// once the cursor is MIN_DIST_BTW_SPIKES past it, even on the next platform.
	/// </summary>
	[System.NonSerialized]
	public static float lastSpikedBrickXPos = 0f;
	
	/// <summary>
	/// X of the last spear formation placed by any platform; it changes the aerial draw range while
	/// the cursor is within MIN_DIST_BTW_SPEARS of it.
	/// </summary>
	[System.NonSerialized]
	public static float lastSpearXPos = 0f;
	
	/// <summary>
	/// Defines the platform's extent: center.y plus extents.y gives the top surface and extents.x
	/// the half-width.
	/// </summary>
	public BoxCollider boxCollider;
	private Transform platformTransform;
	
	/// <summary>
	/// Every prefab here has its collider cast to BoxCollider, whose size, center and extents drive
	/// placement and cursor advance.
	/// </summary>
	public Transform chestSmallPrefab;
	public Transform chestBigPrefab;
	public Transform chests01Prefab;
	public Transform chests02Prefab;
	public Transform chests03Prefab;
	public Transform bambooX1Prefab;
	public Transform bambooX3Prefab;
	public Transform foxStatuePrefab;
	public Transform lanternPrefab;
	public Transform stoneSmallPrefab;
	public Transform stoneBigPrefab;
	public Transform houseCountryPrefab;
	public Transform houseTownPrefab;
	public Transform sakuraTreePrefab;
	public Transform bonsaiTreePrefab;
	public Transform shrineColumnPrefab;
	public Transform brickSpikedSingle01Prefab;
	public Transform brickSpikedSingle02Prefab;
	public Transform bricksSpiked01Prefab;
	public Transform bricksSpiked02Prefab;
	public Transform enemyA01GenPrefab;
	public Transform enemyA02Prefab;
	public Transform enemyA03Prefab;
	public Transform enemyA04Prefab;
	public Transform enemyT01Prefab;
	public Transform enemyT02Prefab;
	public Transform enemyT03Prefab;
	public Transform enemyT04Prefab;
	
	public IEnumerator Start()
	{
		// The first platform of a stage gets no content. The flag is cleared so the next platform
		// does not take this path unless the flag is set again, and this one is destroyed after
		// FIRST_PLATFORM_DEALLOC_TTL.
		if(StageHandler.startPlatform)
		{
			StageHandler.startPlatform = false;

			Destroy(gameObject, StageHandler.FIRST_PLATFORM_DEALLOC_TTL);

			yield break;
		}
		
		// An end platform is left empty, and its flag is not cleared here.
		if(StageHandler.endPlatform)
			yield break;
		
		platformTransform = transform;
		
		// Example: position (10,0), center.y 0.5, extents (2,0.5) gives start (8,1), mid (10,1)
		// and end (12,1).
		startPoint.x = platformTransform.position.x - boxCollider.extents.x;
		startPoint.y = platformTransform.position.y + boxCollider.center.y + boxCollider.extents.y;
		
		midPoint.x = platformTransform.position.x;
		midPoint.y = startPoint.y;
		
		endPoint.x = platformTransform.position.x + boxCollider.extents.x;
		endPoint.y = startPoint.y;
		
		platformWidth  = boxCollider.size.x;
		platformHeight = boxCollider.size.y;
		
		currentPointer = startPoint;
		
		float xPos = 0;
		float yPos = 0;
		float zPos = 0;
		
		// Fraction of the half-width around the centre where spiked bricks may go, so wider
		// platforms allow spikes over more of their surface. Example: width 3 picks 0.7, giving
		// limits mid ± 1.5*0.7 = mid ± 1.05.
		float spikedBricksDistFactor;

		if ( platformWidth > 3.5f )
			spikedBricksDistFactor = 0.85f;
		else if ( platformWidth > 2.5f )
			spikedBricksDistFactor = 0.7f;
		else if ( platformWidth > 1.5f )
			spikedBricksDistFactor = 0.5f;
		else if ( platformWidth > 1f )
			spikedBricksDistFactor = 0.25f;
		else
			spikedBricksDistFactor = 0.1f;
		
		float platformLeftXLimitForSpikedBricks = midPoint.x - (platformWidth * 0.5f)*spikedBricksDistFactor;
		float platformRightXLimitForSpikedBricks = midPoint.x + (platformWidth * 0.5f)*spikedBricksDistFactor;
		
		// Each step moves the cursor by a random gap, places one element at the cursor and moves
		// past its width. The pass ends when the cursor reaches endPoint or an element would
		// overhang it.
		while( (currentPointer.x < endPoint.x) && !this.isGhostPlatform )
		{
			currentPointer.x += Random.Range ( LevelConfigurator.MIN_DIST_BTW_ELEMENTS, LevelConfigurator.MAX_DIST_BTW_ELEMENTS );
			
			int r = 0;
			
			// Cumulative thresholds: each element owns the band (previous, own], so its weight is
			// its PREF value. Example: small chest 5 and big chest 3 give r 1..5 for the small
			// chest and 6..8 for the big one.
			int prob1  = LevelConfigurator.CHEST_SMALL_SINGLE_PREF;
			int prob2  = prob1  +  LevelConfigurator.CHEST_BIG_SINGLE_PREF;
			int prob3  = prob2  +  LevelConfigurator.CHESTS_01_PREF;
			int prob4  = prob3  +  LevelConfigurator.CHESTS_02_PREF;
			int prob5  = prob4  +  LevelConfigurator.CHESTS_03_PREF;
			int prob6  = prob5  +  LevelConfigurator.BAMBOO_SINGLE_PREF;
			int prob7  = prob6  +  LevelConfigurator.BAMBOO_X3_PREF;
			int prob8  = prob7  +  LevelConfigurator.FOX_STATUE_SINGLE_PREF;
			int prob9  = prob8  +  LevelConfigurator.LANTERN_SINGLE_PREF;
			int prob10 = prob9  +  LevelConfigurator.STONE_SMALL_SINGLE_PREF;
			int prob11 = prob10 +  LevelConfigurator.STONE_BIG_SINGLE_PREF;
			int prob12 = prob11 +  LevelConfigurator.HOUSE_COUNTRY_SINGLE_PREF;
			int prob13 = prob12 +  LevelConfigurator.HOUSE_TOWN_SINGLE_PREF;
			int prob14 = prob13 +  LevelConfigurator.SAKURA_TREE_PREF;
			int prob15 = prob14 +  LevelConfigurator.BONSAI_TREE_PREF;
			int prob16 = prob15 +  LevelConfigurator.SHRINE_COLUMN_PREF;
			int prob17 = prob16 +  LevelConfigurator.BRICK_SPIKED_01_SINGLE_PREF;
			int prob18 = prob17 +  LevelConfigurator.BRICK_SPIKED_02_SINGLE_PREF;
			int prob19 = prob18 +  LevelConfigurator.BRICKS_SPIKED_01_PREF;
			int prob20 = prob19 +  LevelConfigurator.BRICKS_SPIKED_02_PREF;

			// Spikes are excluded (range stops at prob16) when the cursor is too near the last
			// spike or outside the central spike zone. Platforms of width 1 or less stop at
			// prob19, dropping the last spiked type. Otherwise the range is 0..100, so r above
			// prob20 picks nothing. Integer Random.Range excludes its maximum, hence the +1.
			if( (currentPointer.x < (lastSpikedBrickXPos + LevelConfigurator.MIN_DIST_BTW_SPIKES)) ||
			    (currentPointer.x <= platformLeftXLimitForSpikedBricks) ||
			    (currentPointer.x >= platformRightXLimitForSpikedBricks)
			                                                                )
				r = Random.Range(0, prob16 + 1 );
			else if( platformWidth <= 1f )
				r = Random.Range(0, prob19 + 1 );
			else
				r = Random.Range(0, 101 );
			
			Transform newElementPrefabTransform = null;
			BoxCollider newElementPrefabCollider = null;
			
			// An r of 0, or one past every band, reaches continue. The cursor has already moved,
			// so this leaves a gap and skips the frame yield.
			if( r > 0 && r <= prob1 )
			{
				newElementPrefabTransform = chestSmallPrefab;
				newElementPrefabCollider = (BoxCollider) chestSmallPrefab.collider;
			}
			else if( r > prob1 && r <= prob2 )
			{
				newElementPrefabTransform = chestBigPrefab;
				newElementPrefabCollider = (BoxCollider) chestBigPrefab.collider;
			}
			else if( r > prob2 && r <= prob3 )
			{
				newElementPrefabTransform = chests01Prefab;
				newElementPrefabCollider = (BoxCollider) chests01Prefab.collider;
			}
			else if( r > prob3 && r <= prob4 )
			{
				newElementPrefabTransform = chests02Prefab;
				newElementPrefabCollider = (BoxCollider) chests02Prefab.collider;
			}
			else if( r > prob4 && r <= prob5 )
			{
				newElementPrefabTransform = chests03Prefab;
				newElementPrefabCollider = (BoxCollider) chests03Prefab.collider;
			}
			else if( r > prob5 && r <= prob6 )
			{
				newElementPrefabTransform = bambooX1Prefab;
				newElementPrefabCollider = (BoxCollider) bambooX1Prefab.collider;
			}
			else if( r > prob6 && r <= prob7 )
			{
				newElementPrefabTransform = bambooX3Prefab;
				newElementPrefabCollider = (BoxCollider) bambooX3Prefab.collider;
			}
			else if( r > prob7 && r <= prob8 )
			{
				newElementPrefabTransform = foxStatuePrefab;
				newElementPrefabCollider = (BoxCollider) foxStatuePrefab.collider;
			}
			else if( r > prob8 && r <= prob9 )
			{
				newElementPrefabTransform = lanternPrefab;
				newElementPrefabCollider = (BoxCollider) lanternPrefab.collider;
			}
			else if( r > prob9 && r <= prob10 )
			{
				newElementPrefabTransform = stoneSmallPrefab;
				newElementPrefabCollider = (BoxCollider) stoneSmallPrefab.collider;
			}
			else if( r > prob10 && r <= prob11 )
			{
				newElementPrefabTransform = stoneBigPrefab;
				newElementPrefabCollider = (BoxCollider) stoneBigPrefab.collider;
			}
			else if( r > prob11 && r <= prob12 )
			{
				 newElementPrefabTransform = houseCountryPrefab;
				 newElementPrefabCollider = (BoxCollider) houseCountryPrefab.collider;
			}
			else if( r > prob12 && r <= prob13 )
			{
				newElementPrefabTransform = houseTownPrefab;
				newElementPrefabCollider = (BoxCollider) houseTownPrefab.collider;
			}
			else if( r > prob13 && r <= prob14 )
			{
				 newElementPrefabTransform = sakuraTreePrefab;
				 newElementPrefabCollider = (BoxCollider) sakuraTreePrefab.collider;
			}
			else if( r > prob14 && r <= prob15 )
			{
				newElementPrefabTransform = bonsaiTreePrefab;
				newElementPrefabCollider = (BoxCollider) bonsaiTreePrefab.collider;
			}
			else if( r > prob15 && r <= prob16 )
			{
				 newElementPrefabTransform = shrineColumnPrefab;
				 newElementPrefabCollider = (BoxCollider) shrineColumnPrefab.collider;
			}
			else if( r > prob16 && r <= prob17 )
			{
				 newElementPrefabTransform = brickSpikedSingle01Prefab;
				 newElementPrefabCollider = (BoxCollider) brickSpikedSingle01Prefab.collider;
			}
			else if( r > prob17 && r <= prob18 )
			{
				 newElementPrefabTransform = brickSpikedSingle02Prefab;
				 newElementPrefabCollider = (BoxCollider) brickSpikedSingle02Prefab.collider;
			}
			else if( r > prob18 && r <= prob19 )
			{
				 newElementPrefabTransform = bricksSpiked01Prefab;
				 newElementPrefabCollider = (BoxCollider) bricksSpiked01Prefab.collider;
			}
			else if( r > prob19 && r <= prob20 )
			{
				 newElementPrefabTransform = bricksSpiked02Prefab;
				 newElementPrefabCollider = (BoxCollider) bricksSpiked02Prefab.collider;
			}
			else 
				continue;
			
			// Stops the whole decor pass before an element would reach or pass the right edge; no
			// smaller element is tried after this.
			if( currentPointer.x + newElementPrefabCollider.size.x*newElementPrefabTransform.localScale.x >= endPoint.x )
				break;
			
			// Spawned at the prefab's own pose, then parented to the platform so it follows the
			// platform's transform.
			Transform newElementTransform = (Transform) Instantiate( newElementPrefabTransform, newElementPrefabTransform.position, newElementPrefabTransform.rotation );
			newElementTransform.parent = platformTransform;

			// Offsets by (extents - center) * scale so the collider's left edge lands on the
			// cursor and its bottom on the top surface. Example: center.x 0.1, extents.x 0.5,
			// scale 2 gives xPos = cursor + 0.8; world centre = cursor + 1.0, half-width 1.0, left
			// edge = cursor.
			xPos = ( currentPointer.x + (-newElementPrefabCollider.center.x+newElementPrefabCollider.extents.x) *newElementTransform.localScale.x );
			yPos = ( currentPointer.y + (-newElementPrefabCollider.center.y+newElementPrefabCollider.extents.y)*newElementTransform.localScale.y );
			zPos = StageHandler.STAGE_Z_POS;

			newElementTransform.position = new Vector3( xPos, yPos, zPos );
			
			// Decor is left deactivated after placement; this method never re-enables it.
			newElementTransform.gameObject.active = false;

			// Moving past the scaled width makes the next random gap start at this element's right
			// edge.
			currentPointer.x += newElementPrefabCollider.size.x*newElementTransform.localScale.x;
			
			// Records the spike's right edge, so the MIN_DIST_BTW_SPIKES rule is measured from the
			// end of the brick.
			if(	(newElementPrefabTransform == brickSpikedSingle01Prefab) ||
			   	(newElementPrefabTransform == brickSpikedSingle02Prefab) ||
			   	(newElementPrefabTransform == bricksSpiked01Prefab)		 ||
			   	(newElementPrefabTransform == bricksSpiked02Prefab)
			   )
			{
				lastSpikedBrickXPos = currentPointer.x;
			}
				
			yield return null;
		}
		
		// The enemy pass restarts at the left edge; it runs for ghost platforms too.
		currentPointer = startPoint;
		
		// Each type's count is drawn from half its configured value (truncated) up to the full
		// value inclusive. Example: 5 gives 2..5; 1 gives 0 or 1, and a 0 is then raised to 1, so
		// any positive configured count yields at least one before trimming.
		int minA01GenCount = (int) (LevelConfigurator.ENEMY_GEN_A01_COUNT*0.5f);
		int totalA01GenCount = Random.Range( minA01GenCount, LevelConfigurator.ENEMY_GEN_A01_COUNT+1 );
		
		if( totalA01GenCount == 0 && LevelConfigurator.ENEMY_GEN_A01_COUNT > 0 )
			totalA01GenCount = 1;
		
		int minA02Count = (int) (LevelConfigurator.ENEMY_A02_COUNT*0.5f);
		int totalA02Count = Random.Range( minA02Count, LevelConfigurator.ENEMY_A02_COUNT+1 );
	
		if( totalA02Count == 0 && LevelConfigurator.ENEMY_A02_COUNT > 0 )
			totalA02Count = 1;
		
		int minA03Count = (int) (LevelConfigurator.ENEMY_A03_COUNT*0.5f);
		int totalA03Count = Random.Range( minA03Count, LevelConfigurator.ENEMY_A03_COUNT+1 );
		
		if( totalA03Count == 0 && LevelConfigurator.ENEMY_A03_COUNT > 0 )
			totalA03Count = 1;
		
		int minA04Count = (int) (LevelConfigurator.ENEMY_A04_COUNT*0.5f);
		int totalA04Count = Random.Range( minA04Count, LevelConfigurator.ENEMY_A04_COUNT+1 );
	
		if( totalA04Count == 0 && LevelConfigurator.ENEMY_A04_COUNT > 0 )
			totalA04Count = 1;
		
		int minT01Count = (int) (LevelConfigurator.ENEMY_T01_COUNT*0.5f);
		int totalT01Count = Random.Range( minT01Count, LevelConfigurator.ENEMY_T01_COUNT+1 );
	
		if( totalT01Count == 0 && LevelConfigurator.ENEMY_T01_COUNT > 0 )
			totalT01Count = 1;
		
		int minT02Count = (int) (LevelConfigurator.ENEMY_T02_COUNT*0.5f);
		int totalT02Count = Random.Range( minT02Count, LevelConfigurator.ENEMY_T02_COUNT+1 );
	
		if( totalT02Count == 0 && LevelConfigurator.ENEMY_T02_COUNT > 0 )
			totalT02Count = 1;
		
		int minT03Count = (int) (LevelConfigurator.ENEMY_T03_COUNT*0.5f);
		int totalT03Count = Random.Range( minT03Count, LevelConfigurator.ENEMY_T03_COUNT+1 );
	
		if( totalT03Count == 0 && LevelConfigurator.ENEMY_T03_COUNT > 0 )
			totalT03Count = 1;
		
		int minT04Count = (int) (LevelConfigurator.ENEMY_T04_COUNT*0.5f);
		int totalT04Count = Random.Range( minT04Count, LevelConfigurator.ENEMY_T04_COUNT+1 );
	
		if( totalT04Count == 0 && LevelConfigurator.ENEMY_T04_COUNT > 0 )
			totalT04Count = 1;

		// Ghost platforms never receive T04 enemies, whatever was drawn above.
		if( this.isGhostPlatform )
			totalT04Count = 0;
		
		// Group sums decide the trimming choice and the spacing step below.
		int totalAerialEnemy = totalA01GenCount + totalA02Count + totalA03Count + totalA04Count;
		int totalTerrestrialEnemy = totalT01Count + totalT02Count + totalT03Count + totalT04Count;

		int totalEnemyNeeded = totalAerialEnemy + totalTerrestrialEnemy;

		// While over the cap, one enemy is removed. When both groups are non-empty a 1..100 roll
		// picks the group, 50/50. Within a group the lowest-numbered type with a remaining count
		// loses one. Example: cap 3 with A01=2, T01=1, T02=2 (total 5) removes two enemies.
		while( totalEnemyNeeded > this.maxEnemyCount )
		{
			if( totalAerialEnemy > 0 && totalTerrestrialEnemy > 0 )
			{
				int eProb = Random.Range( 1, 101 );
				
				if( eProb >= 1 && eProb <= 50 )
				{
					totalAerialEnemy--;
					
					if( totalA01GenCount > 0 )
						totalA01GenCount--;
					else if( totalA02Count > 0 )
						totalA02Count--;
					else if( totalA03Count > 0 )
						totalA03Count--;
					else if( totalA04Count > 0 )
						totalA04Count--;
				}
				else
				{
					totalTerrestrialEnemy--;
					
					if( totalT01Count > 0 )
						totalT01Count--;
					else if( totalT02Count > 0 )
						totalT02Count--;
					else if( totalT03Count > 0 )
						totalT03Count--;
					else if( totalT04Count > 0 )
						totalT04Count--;
				}
			}
			else if( totalAerialEnemy > 0 && totalTerrestrialEnemy == 0 )
			{
				totalAerialEnemy--;
				
				if( totalA01GenCount > 0 )
					totalA01GenCount--;
				else if( totalA02Count > 0 )
					totalA02Count--;
				else if( totalA03Count > 0 )
					totalA03Count--;
				else if( totalA04Count > 0 )
					totalA04Count--;
			}
			else if( totalAerialEnemy == 0 && totalTerrestrialEnemy > 0 )
			{
				totalTerrestrialEnemy--;
				
				if( totalT01Count > 0 )
					totalT01Count--;
				else if( totalT02Count > 0 )
					totalT02Count--;
				else if( totalT03Count > 0 )
					totalT03Count--;
				else if( totalT04Count > 0 )
					totalT04Count--;
			}
			
			totalEnemyNeeded = totalAerialEnemy + totalTerrestrialEnemy;
		}
			
		// The step divides the width by the larger group's count plus one, so that group's enemies
		// fit evenly inside the platform. Example: width 6 with 2 aerial and 3 terrestrial gives a
		// step of 1.5 and candidate x values start+1.5, +3 and +4.5.
		float enemyGenXStep;
		
		if( totalAerialEnemy > totalTerrestrialEnemy )	
			enemyGenXStep = platformWidth/(totalAerialEnemy+1);			
		else			
			enemyGenXStep = platformWidth/(totalTerrestrialEnemy+1);
		
		// Each step may place one aerial and one terrestrial enemy at the same x. The pass ends at
		// the right edge, when no enemies remain, or when one would overhang.
		while( (currentPointer.x < endPoint.x) && (totalEnemyNeeded > 0) )
		{
			currentPointer.x += enemyGenXStep;

			// Thresholds are cumulative like the decor ones. A type with none left has its
			// threshold reset to 0, which makes its own band empty so it cannot be drawn.
			int probA1 = LevelConfigurator.ENEMY_A01_PREF;

			if( totalA01GenCount == 0 )
				probA1 = 0;
			
			int probA2 = probA1 + LevelConfigurator.ENEMY_A02_PREF;

			if( totalA02Count == 0 )
				probA2 = 0;
			
			int probA3 = probA2 + LevelConfigurator.ENEMY_A03_PREF;

			if( totalA03Count == 0 )
				probA3 = 0;
			
			int probA4 = probA3 + LevelConfigurator.ENEMY_A04_PREF;

			if( totalA04Count == 0 )
				probA4 = 0;

			
			int probT1 = LevelConfigurator.ENEMY_T01_PREF;

			if( totalT01Count == 0 )
				probT1 = 0;
			
			int probT2 = probT1 + LevelConfigurator.ENEMY_T02_PREF;

			if( totalT02Count == 0 )
				probT2 = 0;
			
			int probT3 = probT2 + LevelConfigurator.ENEMY_T03_PREF;

			if( totalT03Count == 0 )
				probT3 = 0;
			
			int probT4 = probT3 + LevelConfigurator.ENEMY_T04_PREF;

			if( totalT04Count == 0 )
				probT4 = 0;

			int rA = 0;
			int rT = 0;
			
			// The upper bound adds the thresholds together plus one. The probA4 term is dropped
			// while the cursor is within MIN_DIST_BTW_SPEARS of the last spear. A draw of 0, or
			// one past every band, places no enemy of that group this step.
			if( currentPointer.x >= (lastSpearXPos+LevelConfigurator.MIN_DIST_BTW_SPEARS) )		
				rA = Random.Range( 0, probA1+probA2+probA3+probA4+1 );		
			else			
				rA = Random.Range( 0, probA1+probA2+probA3+1 );
			
			// The terrestrial draw is independent of the aerial one, and no spacing rule applies
			// to it.
			rT = Random.Range( 0, probT1+probT2+probT3+probT4+1 );
			
			Transform newEnemyAPrefabTransform = null;
			BoxCollider newEnemyAPrefabCollider = null;
			
			Transform newEnemyTPrefabTransform = null;
			BoxCollider newEnemyTPrefabCollider = null;
			
			// The chosen type's remaining count drops as soon as it is drawn, before the overhang
			// check below.
			if( rA > 0 && rA <= probA1 )
			{		
				totalA01GenCount--;
				
				newEnemyAPrefabTransform = enemyA01GenPrefab;
				newEnemyAPrefabCollider = (BoxCollider) enemyA02Prefab.collider;
			}
			else if( rA > probA1 && rA <= probA2 )
			{		
				totalA02Count--;
				
				newEnemyAPrefabTransform = enemyA02Prefab;
				newEnemyAPrefabCollider = (BoxCollider) enemyA02Prefab.collider;
			}
			else if( rA > probA2 && rA <= probA3 )
			{		
				totalA03Count--;
				
				newEnemyAPrefabTransform = enemyA03Prefab;
				newEnemyAPrefabCollider = (BoxCollider) enemyA03Prefab.collider;
			}
			else if( rA > probA3 && rA <= probA4 )
			{		
				totalA04Count--;
				
				newEnemyAPrefabTransform = enemyA04Prefab;
				newEnemyAPrefabCollider = (BoxCollider) enemyA04Prefab.collider;
			}
			
			if( rT > 0 && rT <= probT1 )
			{		
				totalT01Count--;
				
				newEnemyTPrefabTransform = enemyT01Prefab;
				newEnemyTPrefabCollider = (BoxCollider) enemyT01Prefab.collider;
			}
			else if( rT > probT1 && rT <= probT2 )
			{		
				totalT02Count--;
				
				newEnemyTPrefabTransform = enemyT02Prefab;
				newEnemyTPrefabCollider = (BoxCollider) enemyT02Prefab.collider;
			}
			else if( rT > probT2 && rT <= probT3 )
			{		
				totalT03Count--;
				
				newEnemyTPrefabTransform = enemyT03Prefab;
				newEnemyTPrefabCollider = (BoxCollider) enemyT03Prefab.collider;
			}
			else if( rT > probT3 && rT <= probT4 )
			{		
				totalT04Count--;
				
				newEnemyTPrefabTransform = enemyT04Prefab;
				newEnemyTPrefabCollider = (BoxCollider) enemyT04Prefab.collider;
			}
			
			// If the aerial enemy would reach the right edge, break ends the whole enemy pass, so
			// the terrestrial pick for this step is not placed either.
			if( newEnemyAPrefabTransform != null )
			{	
				if( currentPointer.x + newEnemyAPrefabCollider.size.x*newEnemyAPrefabTransform.localScale.x >= endPoint.x )
					break;
				
				Transform newEnemyATransform = null;
				
				// Aerial enemies other than the spear type sit at the cursor x,
				// AERIAL_DEFAULT_HEIGHT above the top surface, with no collider offset.
				if( newEnemyAPrefabTransform != enemyA04Prefab )
				{
					newEnemyATransform = (Transform) Instantiate( newEnemyAPrefabTransform, newEnemyAPrefabTransform.position, newEnemyAPrefabTransform.rotation );
					newEnemyATransform.parent = platformTransform;

					xPos = currentPointer.x;
					yPos = currentPointer.y + EnemyAerial.AERIAL_DEFAULT_HEIGHT;
					zPos = StageHandler.STAGE_Z_POS;

					newEnemyATransform.position = new Vector3( xPos, yPos, zPos );
				}
				else
				{			
					float choosedHeight1 = 0f;
					float choosedHeight2 = 0f;
					
					// Spear formation: the level is drawn from MIN_TENGU_SPEAR_LV to
					// MAX_TENGU_SPEAR_LV inclusive. Level 1 places one spear at one of three
					// heights, level 2 places two at different heights, and level 3 places all
					// three. Any other level places none but still updates lastSpearXPos.
					int randomHeight= Random.Range(0,3);
					int spearFormationLevel = Random.Range(LevelConfigurator.MIN_TENGU_SPEAR_LV, LevelConfigurator.MAX_TENGU_SPEAR_LV+1);
					
					if( spearFormationLevel == 1 )
					{			
						if( randomHeight == 0 )
							choosedHeight1 = TenguSpear.SPEAR_HEIGHT_1;
						else if( randomHeight == 1 )
							choosedHeight1 = TenguSpear.SPEAR_HEIGHT_2;
						else if( randomHeight == 2 )
							choosedHeight1 = TenguSpear.SPEAR_HEIGHT_3;
						
						
						newEnemyATransform = (Transform) Instantiate( newEnemyAPrefabTransform, newEnemyAPrefabTransform.position, newEnemyAPrefabTransform.rotation );
						newEnemyATransform.parent = platformTransform;

						xPos = currentPointer.x;
						yPos = currentPointer.y + choosedHeight1;
						zPos = StageHandler.STAGE_Z_POS;

						newEnemyATransform.position = new Vector3( xPos, yPos, zPos );
					}			
					else if( spearFormationLevel == 2 )
					{
						if( randomHeight == 0 )
						{
							choosedHeight1 = TenguSpear.SPEAR_HEIGHT_1;
							
							// The second height is drawn from the two heights not yet used, so the
							// pair never overlaps.
							randomHeight= Random.Range(0,2);
							
							if( randomHeight == 0 )
								choosedHeight2 = TenguSpear.SPEAR_HEIGHT_2;
							else if( randomHeight == 1 )
								choosedHeight2 = TenguSpear.SPEAR_HEIGHT_3;
						}
						else if( randomHeight == 1 )
						{
							choosedHeight1 = TenguSpear.SPEAR_HEIGHT_2;
							
							randomHeight= Random.Range(0,2);
							
							if( randomHeight == 0 )
								choosedHeight2 = TenguSpear.SPEAR_HEIGHT_1;
							else if( randomHeight == 1 )
								choosedHeight2 = TenguSpear.SPEAR_HEIGHT_3;
						}
						else if( randomHeight == 2 )
						{
							choosedHeight1 = TenguSpear.SPEAR_HEIGHT_3;
							
							randomHeight= Random.Range(0,2);
							
							if( randomHeight == 0 )
								choosedHeight2 = TenguSpear.SPEAR_HEIGHT_1;
							else if( randomHeight == 1 )
								choosedHeight2 = TenguSpear.SPEAR_HEIGHT_2;
						}
						
						newEnemyATransform = (Transform) Instantiate( newEnemyAPrefabTransform, newEnemyAPrefabTransform.position, newEnemyAPrefabTransform.rotation );
						newEnemyATransform.parent = platformTransform;

						xPos = currentPointer.x;
						yPos = currentPointer.y + choosedHeight1;
						zPos = StageHandler.STAGE_Z_POS;

						newEnemyATransform.position = new Vector3( xPos, yPos, zPos );
						
						newEnemyATransform = (Transform) Instantiate( newEnemyAPrefabTransform, newEnemyAPrefabTransform.position, newEnemyAPrefabTransform.rotation );
						newEnemyATransform.parent = platformTransform;

						xPos = currentPointer.x;
						yPos = currentPointer.y + choosedHeight2;
						zPos = StageHandler.STAGE_Z_POS;

						newEnemyATransform.position = new Vector3( xPos, yPos, zPos );
					}
					else if( spearFormationLevel == 3 )
					{
						newEnemyATransform = (Transform) Instantiate( newEnemyAPrefabTransform, newEnemyAPrefabTransform.position, newEnemyAPrefabTransform.rotation );
						newEnemyATransform.parent = platformTransform;
		
						xPos = currentPointer.x;
						yPos = currentPointer.y + TenguSpear.SPEAR_HEIGHT_1;
						zPos = StageHandler.STAGE_Z_POS;
		
						newEnemyATransform.position = new Vector3( xPos, yPos, zPos );
						
						newEnemyATransform = (Transform) Instantiate( newEnemyAPrefabTransform, newEnemyAPrefabTransform.position, newEnemyAPrefabTransform.rotation );
						newEnemyATransform.parent = platformTransform;
		
						xPos = currentPointer.x;
						yPos = currentPointer.y + TenguSpear.SPEAR_HEIGHT_2;
						zPos = StageHandler.STAGE_Z_POS;
		
						newEnemyATransform.position = new Vector3( xPos, yPos, zPos );
						
						newEnemyATransform = (Transform) Instantiate( newEnemyAPrefabTransform, newEnemyAPrefabTransform.position, newEnemyAPrefabTransform.rotation );
						newEnemyATransform.parent = platformTransform;
		
						xPos = currentPointer.x;
						yPos = currentPointer.y + TenguSpear.SPEAR_HEIGHT_3;
						zPos = StageHandler.STAGE_Z_POS;
		
						newEnemyATransform.position = new Vector3( xPos, yPos, zPos );
					}
					
					// Records the formation's x for the spear spacing rule on this and later
					// platforms.
					lastSpearXPos = currentPointer.x;
				}
			}
			
			// Terrestrial enemies use the same overhang check and the same left- and bottom-edge
			// alignment as decor, but stay active.
			if( newEnemyTPrefabTransform != null )
			{
				if( currentPointer.x + newEnemyTPrefabCollider.size.x*newEnemyTPrefabTransform.localScale.x >= endPoint.x )
					break;
				
				Transform newEnemyTTransform = (Transform) Instantiate( newEnemyTPrefabTransform, newEnemyTPrefabTransform.position, newEnemyTPrefabTransform.rotation );
				newEnemyTTransform.parent = platformTransform;

				xPos = currentPointer.x + (-newEnemyTPrefabCollider.center.x+newEnemyTPrefabCollider.extents.x)*newEnemyTTransform.localScale.x;
				yPos = currentPointer.y + (-newEnemyTPrefabCollider.center.y+newEnemyTPrefabCollider.extents.y)*newEnemyTTransform.localScale.y;
				zPos = StageHandler.STAGE_Z_POS;

				newEnemyTTransform.position = new Vector3( xPos, yPos, zPos );
			}
			
			// Totals are recounted from the per-type counts so the loop ends once every drawn
			// enemy has been placed.
			totalAerialEnemy = totalA01GenCount + totalA02Count + totalA03Count + totalA04Count;
			totalTerrestrialEnemy = totalT01Count + totalT02Count + totalT03Count + totalT04Count;
			
			totalEnemyNeeded = totalAerialEnemy + totalTerrestrialEnemy;
			
			yield return null;
		}
		
		// For a ghost platform the collider's GameObject is destroyed after CAM_DEALLOC_TTL; if
		// the collider is on this object, the platform and its children go with it.
		if(this.isGhostPlatform)
			Destroy( this.boxCollider.gameObject, CameraHandler.CAM_DEALLOC_TTL );
	}
}
