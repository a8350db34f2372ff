/*
 * Spawns pickups at a set of marker transforms when GenerateBonus is called, then destroys the
 * markers. For each marker it rolls an integer from 0 to 100 and maps the roll through cumulative
 * thresholds chosen by objectType. Some bands also depend on whether the player is below full
 * life. Rare pickups are further gated by static cooldown timers that every generator shares, and
 * each timer is zeroed here when its pickup spawns. Spawned objects are parented to this object's
 * parent, not to the markers that get destroyed.
 */
using UnityEngine;

public class BonusGeneratorHandler : MonoBehaviour
{	
	/// <summary>
	/// Marker transforms. Each gets at most one pickup, at its position, and all are destroyed at
	/// the end of GenerateBonus or by ClearBonusGenerator.
	/// </summary>
	public Transform[] bonusLocations;
	
    /// <summary>
    /// One of the object-type codes below, BAMBOO to ENEMY, and it selects the threshold table in
    /// GenerateBonus. A value matching none of them leaves every threshold at 0, so nothing spawns.
    /// </summary>
    public int objectType;
    
    /// <summary>
    /// Object-type codes, with BAMBOO at 0 by default. They are a separate numbering from the
    /// pickup codes further down, which BonusHandler.bonusType is compared against.
    /// </summary>
    [System.NonSerialized]
    public static int BAMBOO;
    
    [System.NonSerialized]
    public static int CHEST = 1;

    [System.NonSerialized]
    public static int LANTERN = 2;

    [System.NonSerialized]
    public static int STONE = 3;

    [System.NonSerialized]
    public static int HOUSE = 4;

    [System.NonSerialized]
    public static int FOX_STATUE = 5;
    
    [System.NonSerialized]
    public static int SAKURA_TREE = 6;
    
    [System.NonSerialized]
    public static int BONSAI_TREE = 7;

    [System.NonSerialized]
    public static int SHRINE_COLUMN = 8;

    [System.NonSerialized]
    public static int ENEMY = 9;

    private Transform objectTransform;

    /// <summary>
    /// Prefabs for each band in the order GenerateBonus tests them, except the element emitter,
    /// whose band comes after god of poverty and before the three power-ups.
    /// </summary>
    public Transform soulPrefab;
	public Transform coinPrefab;
	public Transform lifePrefab;
	public Transform luckyCatPrefab;
	public Transform godOfPovertyPrefab;
    public Transform elementEmitterPrefab;
	public Transform powerSwordPrefab;
	public Transform powerShurikenPrefab;
	public Transform powerSandalsPrefab;
    
    /// <summary>
    /// Pickup codes from 0 (SOUL) to 8 (POW_SANDALS), read by BonusHandler to choose behaviour and
    /// effect.
    /// </summary>
    [System.NonSerialized]
    public static int SOUL;
    
    [System.NonSerialized]
    public static int COIN = 1;
	
	[System.NonSerialized]
    public static int LIFE_UP = 2;

    [System.NonSerialized]
    public static int ELEMENTS_EMITTER = 3;
	
	[System.NonSerialized]
    public static int LUCKY_CAT = 4;
	
	[System.NonSerialized]
    public static int GOD_OF_POVERTY = 5;
    
    [System.NonSerialized]
    public static int POW_SWORD = 6;

    [System.NonSerialized]
    public static int POW_SHURIKEN = 7;
    
    [System.NonSerialized]
    public static int POW_SANDALS = 8;
	
	/// <summary>
	/// Cooldown timers, one per gated pickup. GenerateBonus only compares them with the
	/// LevelConfigurator TTLs and zeroes them on spawn. Because they are static, a spawn from any
	/// generator restarts the wait for all generators.
	/// </summary>
	[System.NonSerialized]
	public static float lifeUpTimer;
	
	[System.NonSerialized]
	public static float luckyCatTimer;
	
	[System.NonSerialized]
	public static float godOfPovertyTimer;
    
    [System.NonSerialized]
	public static float powSwordTimer;
	
	[System.NonSerialized]
	public static float powShurikenTimer;
	
	[System.NonSerialized]
	public static float powSandalsTimer;
	
	/// <summary>
	/// Default only until Unity applies the serialized inspector value.
	/// </summary>
	public BonusGeneratorHandler()
	{
		objectType = CHEST;
	}
	
	public void GenerateBonus()
	{
		objectTransform = transform;
		
		for(int i = 0; i < bonusLocations.Length; i++)
		{
            // Random.Range with int arguments excludes the maximum, so the roll runs from 0 to 100
            // inclusive.
            int randomSpendPoint = Random.Range(0, 101);

            // Cumulative upper bounds: band k covers rolls above rnd_(k-1) up to rnd_k. A
            // threshold left at 0 empties its band and lets the next band start at 0, which still
            // works because earlier branches already took lower rolls. For example, at full life
            // LANTERN has 50 and 95, rnd_03 to rnd_05 stay 0, and rnd_06 is 100, so rolls 96 to
            // 100 reach the god-of-poverty band. The bands run in this order: nothing, soul, coin,
            // life, lucky cat, god of poverty, element emitter, sword, shuriken, sandals.
            int rnd_01 = 0, rnd_02 = 0, rnd_03 = 0, rnd_04 = 0, rnd_05 = 0, rnd_06 = 0, rnd_07 = 0, rnd_08 = 0, rnd_09 = 0, rnd_10 = 0;

            if (objectType == BAMBOO)
            {
                rnd_01 = 75;
                rnd_02 = rnd_01 + 25;
            }
            else if (objectType == CHEST)
            {
                rnd_01 = 13;
                rnd_02 = rnd_01 + 5;
                rnd_03 = rnd_02 + 55;
			
				// The life-up band exists only when the player is hurt. At full life rnd_04 stays
				// 0 and its 5 points move to the element emitter, whose band grows from 10 to 15.
				if(PlayerHandler.lifePoints < PlayerHandler.MAX_LIFE_POINTS) {
					rnd_04 = rnd_03 + 5;
					rnd_05 = rnd_04 + 3;
					rnd_06 = rnd_05 + 3;
					rnd_07 = rnd_06 + 10;
					rnd_08 = rnd_07 + 1;
					rnd_09 = rnd_08 + 2;
					rnd_10 = rnd_09 + 3;
				}
				else {
					rnd_05 = rnd_03 + 3;
					rnd_06 = rnd_05 + 3;
					rnd_07 = rnd_06 + 15;
					rnd_08 = rnd_07 + 1;
					rnd_09 = rnd_08 + 2;
					rnd_10 = rnd_09 + 3;
				}
            }
            else if (objectType == LANTERN)
            {
                rnd_01 = 50;
			
				// When hurt, 0-50 gives nothing, 51-90 a soul, 91-95 a life and 96-100 god of
				// poverty, because rnd_03 and rnd_05 stay 0.
				if(PlayerHandler.lifePoints < PlayerHandler.MAX_LIFE_POINTS) {
					rnd_02 = rnd_01 + 40;
					rnd_04 = rnd_02 + 5;
                	rnd_06 = rnd_04 + 5;
				}
				else {
					rnd_02 = rnd_01 + 45;
                	rnd_06 = rnd_02 + 5;
				}
            }
            else if (objectType == STONE)
            {
                // 0-90 gives nothing and 91-100 coins. The soul band is empty because rnd_02 stays
                // 0.
                rnd_01 = 90;
                rnd_03 = rnd_01 + 10;
            }
            else if (objectType == HOUSE)
            {
                rnd_01 = 15;
                rnd_02 = rnd_01 + 18;
				
				// rnd_07 stays 0 in both branches, so there is no element-emitter band and the
				// sword band reaches down to rnd_06.
				if(PlayerHandler.lifePoints < PlayerHandler.MAX_LIFE_POINTS) {
					rnd_03 = rnd_02 + 46;
					rnd_04 = rnd_03 + 5;
					rnd_05 = rnd_04 + 5;
					rnd_06 = rnd_05 + 5;
					
					rnd_08 = rnd_06 + 1;
					rnd_09 = rnd_08 + 2;
					rnd_10 = rnd_09 + 3;
				}
				else {
					rnd_03 = rnd_02 + 51;
					rnd_05 = rnd_03 + 5;
					rnd_06 = rnd_05 + 5;
					
					rnd_08 = rnd_06 + 1;
					rnd_09 = rnd_08 + 2;
					rnd_10 = rnd_09 + 3;
				}
            }
            else if (objectType == FOX_STATUE)
            {
                rnd_01 = 38;
				// The fox statue has no coin band. At full life the life band vanishes and souls
				// take its 10 points.
				if(PlayerHandler.lifePoints < PlayerHandler.MAX_LIFE_POINTS) {
                	rnd_02 = rnd_01 + 40;
					rnd_04 = rnd_02 + 10;
					
					rnd_08 = rnd_04 + 2;
					rnd_09 = rnd_08 + 4;
					rnd_10 = rnd_09 + 6;
				}
				else {
                	rnd_02 = rnd_01 + 50;
					
					rnd_08 = rnd_02 + 2;
					rnd_09 = rnd_08 + 4;
					rnd_10 = rnd_09 + 6;
				}
            }
            else if (objectType == SAKURA_TREE)
            {
                // Nothing, then souls, then 5 points of lucky cat, reached through rnd_05 while
                // rnd_03 and rnd_04 stay 0.
                rnd_01 = 40;
                rnd_02 = rnd_01 + 55;
				rnd_05 = rnd_02 + 5;
            }
			else if (objectType == BONSAI_TREE)
            {
                rnd_01 = 50;
                rnd_02 = rnd_01 + 45;
				rnd_05 = rnd_02 + 5;
            }
            else if (objectType == SHRINE_COLUMN)
            {
                // 0-20 gives nothing and 21-100 coins.
                rnd_01 = 20;
                rnd_03 = rnd_01 + 80;
            }
            else if (objectType == ENEMY)
            {
                // Only a roll of 0 spawns nothing, and 1-100 give a soul.
                rnd_01 = 0;
                rnd_02 = rnd_01 + 100;
            }
            
            // A roll of 0 always lands here, since every rnd_01 is at least 0.
            if (randomSpendPoint >= 0 && randomSpendPoint <= rnd_01)
            {
                continue;
            }
            
            Transform prefab = null;
            
            if (randomSpendPoint > rnd_01 && randomSpendPoint <= rnd_02) {
                prefab = soulPrefab;
			}
            
            else if (randomSpendPoint > rnd_02 && randomSpendPoint <= rnd_03) {
                prefab = coinPrefab;
			}
			
			else if (randomSpendPoint > rnd_03 && randomSpendPoint <= rnd_04) {
				// A gated pickup whose cooldown is still running skips this marker entirely. The
				// roll is not redrawn and no other pickup replaces it.
				if(lifeUpTimer >= LevelConfigurator.BONUS_LIFE_TTL) {
					prefab = lifePrefab;
					lifeUpTimer = 0;
				}
				else {
					continue;
				}
			}
			else if (randomSpendPoint > rnd_04 && randomSpendPoint <= rnd_05) {
				if(luckyCatTimer >= LevelConfigurator.BONUS_CAT_TTL) {
					prefab = luckyCatPrefab;
					luckyCatTimer = 0;
				}
				else {
					continue;
				}
			}
			else if (randomSpendPoint > rnd_05 && randomSpendPoint <= rnd_06) {
				if(godOfPovertyTimer >= LevelConfigurator.BONUS_GOD_TTL) {
					prefab = godOfPovertyPrefab;
					godOfPovertyTimer = 0;
				}
				else {
					continue;
				}
			}
			else if (randomSpendPoint > rnd_06 && randomSpendPoint <= rnd_07) {
                prefab = elementEmitterPrefab;
			}
            
			else if (randomSpendPoint > rnd_07 && randomSpendPoint <= rnd_08) {
				if(powSwordTimer >= LevelConfigurator.POW_SWORD_TTL) {
					prefab = powerSwordPrefab;
					powSwordTimer = 0;
				}
				else {
					continue;
				}
			}
			else if (randomSpendPoint > rnd_08 && randomSpendPoint <= rnd_09) {
				if(powShurikenTimer >= LevelConfigurator.POW_SHURI_TTL) {
					prefab = powerShurikenPrefab;
					powShurikenTimer = 0;
				}
				else {
					continue;
				}
			}
			else if (randomSpendPoint > rnd_09 && randomSpendPoint <= rnd_10) {
				if(powSandalsTimer >= LevelConfigurator.POW_SANDALS_TTL) {
					prefab = powerSandalsPrefab;
					powSandalsTimer = 0;
				}
				else {
					continue;
				}
			}
			else {
				// Reached only when objectType matches no table. Every table's last threshold adds
				// up to 100, for example CHEST at full life: 73 + 3 + 3 + 15 + 1 + 2 + 3.
				continue;
			}
				
				
			// The pickup is placed at the marker with the prefab's own rotation, then attached
			// next to this object instead of under the marker that is destroyed below.
			Transform bonusInst = Instantiate(prefab, bonusLocations[i].position, prefab.rotation) as Transform;
		
			bonusInst.parent = objectTransform.parent;
		}
		
		// Markers are removed once used. ClearBonusGenerator does the same without spawning.
		foreach (Transform bonus in bonusLocations) {
			if (bonus != null)
                Destroy(bonus.gameObject);
		}
			
	}
	
    /// <summary>
    /// Removes the markers without spawning anything. Unity's null check also skips entries that
    /// are already destroyed.
    /// </summary>
    public void ClearBonusGenerator()
    {   
		foreach (Transform bonus in bonusLocations) {
			if (bonus != null)
                Destroy(bonus.gameObject);
		}
    }
}
