/*
 * Holds the level-generation tuning for each stage in public static fields, and rewrites them
 * whenever StageHandler.currentLevel changes. While the component is enabled and the game is not
 * paused, Update compares the stage number with the cached actualLevel. On a change it raises the
 * camera speed and runs at most one branch, which assigns that stage's full set of distance
 * ranges, weights, counts, lifetimes and spear levels. Because the fields are public statics, any
 * reader sees the values of the last branch that ran. Init only enables the component. Clear
 * disables it, zeroes the cached stage and restores every initializer value, so calling Clear
 * before Init lets the next stage be applied from a clean start.
 */
using UnityEngine;

[System.Serializable]
public class LevelConfigurator : MonoBehaviour {
	
	[System.NonSerialized]
	public static float CAM_X_SPEED=0.26f;
	
	[System.NonSerialized]
	public static float MIN_X_PLATFORMS_DIST=0.10f;  //relative distance between platforms
	[System.NonSerialized]
	public static float MAX_X_PLATFORMS_DIST=0.20f; //relative distance between platforms
	[System.NonSerialized]
	public static float MIN_Y_PLATFORMS_DIST=-0.10f;  //relative distance between platforms
	[System.NonSerialized]
	public static float MAX_Y_PLATFORMS_DIST=0.10f; //relative distance between platforms

	[System.NonSerialized]
	public static int PLATFORM_01_PREF=100;
	[System.NonSerialized]
	public static int PLATFORM_02_PREF=0;
	[System.NonSerialized]
	public static int PLATFORM_03_PREF=0;
	[System.NonSerialized]
	public static int PLATFORM_04_PREF=0;
	[System.NonSerialized]
	public static int PLATFORM_05_PREF=0;
	[System.NonSerialized]
	public static int PLATFORM_06_PREF=0;
	[System.NonSerialized]
	public static int PLATFORM_07_PREF=0;
	[System.NonSerialized]
	public static int PLATFORM_08_PREF=0;
	[System.NonSerialized]
	public static int PLATFORM_09_PREF=0;
	
	
	[System.NonSerialized]
	public static float MAX_DIST_BTW_ELEMENTS=0.20f; //relative distance between elements
	
	[System.NonSerialized]
	public static float MIN_DIST_BTW_ELEMENTS=0.01f; //relative distance between elements
	
	/// <summary>
	/// Overwritten from stage 25 onward; Clear restores the default.
	/// </summary>
	[System.NonSerialized]
	public static float MIN_DIST_BTW_SPIKES=0.4f; //relative distance btw 2 spikes bricks
	
	/// <summary>
	/// Like the element distances, this is never written by Update, so it keeps 1.2 on every stage
	/// unless Clear runs.
	/// </summary>
	[System.NonSerialized]
	public static float MIN_DIST_BTW_SPEARS=1.2f; //relative distance btw 2 spears
	
	
	[System.NonSerialized]
	public static int CHEST_SMALL_SINGLE_PREF=100;
	[System.NonSerialized]
	public static int CHEST_BIG_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int CHESTS_01_PREF=0;
	[System.NonSerialized]
	public static int CHESTS_02_PREF=0;
	[System.NonSerialized]
	public static int CHESTS_03_PREF=0;
	[System.NonSerialized]
	public static int BAMBOO_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int BAMBOO_X3_PREF=0;
	[System.NonSerialized]
	public static int FOX_STATUE_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int LANTERN_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int STONE_SMALL_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int STONE_BIG_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int HOUSE_COUNTRY_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int HOUSE_TOWN_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int SAKURA_TREE_PREF=0;
	[System.NonSerialized]
	public static int BONSAI_TREE_PREF=0;
	[System.NonSerialized]
	public static int SHRINE_COLUMN_PREF=0;
	
	
	[System.NonSerialized]
	public static int BRICK_SPIKED_01_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int BRICK_SPIKED_02_SINGLE_PREF=0;
	[System.NonSerialized]
	public static int BRICKS_SPIKED_01_PREF=0;
	[System.NonSerialized]
	public static int BRICKS_SPIKED_02_PREF=0;
	
	
	[System.NonSerialized]
	public static int ENEMY_GEN_A01_COUNT=0;
	
	[System.NonSerialized]
	public static int ENEMY_A01_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_A02_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_A03_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_A04_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_A01_PREF=0;
	[System.NonSerialized]
	public static int ENEMY_A02_PREF=0;
	[System.NonSerialized]
	public static int ENEMY_A03_PREF=0;
	[System.NonSerialized]
	public static int ENEMY_A04_PREF=0;
	
	
	[System.NonSerialized]
	public static int ENEMY_T01_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_T02_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_T03_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_T04_COUNT=0;
	[System.NonSerialized]
	public static int ENEMY_T01_PREF=0;
	[System.NonSerialized]
	public static int ENEMY_T02_PREF=0;
	[System.NonSerialized]
	public static int ENEMY_T03_PREF=0;
	[System.NonSerialized]
	public static int ENEMY_T04_PREF=0;
	
	
	[System.NonSerialized]
	public static float BONUS_LIFE_TTL=5.0f;
	[System.NonSerialized]
	public static float BONUS_CAT_TTL=5.0f;
	[System.NonSerialized]
	public static float BONUS_GOD_TTL=5.0f;
	
	[System.NonSerialized]
	public static float POW_SWORD_TTL=5.0f;
	[System.NonSerialized]
	public static float POW_SHURI_TTL=5.0f;
	[System.NonSerialized]
	public static float POW_SANDALS_TTL=5.0f;
	
	
	[System.NonSerialized]
	public static int MIN_TENGU_SPEAR_LV=1;
	[System.NonSerialized]
	public static int MAX_TENGU_SPEAR_LV=1;
	
	/// <summary>
	/// Holds the last stage number applied. It starts at 0 and Clear resets it to 0, so the first
	/// Update that sees a nonzero StageHandler.currentLevel runs the stage switch. Disabling the
	/// component leaves it unchanged, so re-enabling on the same stage without Clear applies
	/// nothing.
	/// </summary>
	int actualLevel;
	
	/// <summary>
	/// Only turns the component on, so Unity starts calling Update. No values are applied here; the
	/// stage settings arrive on the first unpaused frame after this call.
	/// </summary>
	public void Init ()
    {
		this.enabled=true;
	}
	
	public void Update ()
    {
		// Nothing is applied while paused. A stage change made during the pause is picked up on
		// the first unpaused frame, because actualLevel still holds the old stage.
		if(LoopHandler.gameInPause) return;
		
		// Any difference triggers the switch, including a move to a lower stage or a jump over
		// several stages. The work runs once per change, not every frame.
		if(actualLevel!=StageHandler.currentLevel)
		{
			// The stage is cached before branching, so this block runs once per change. A stage
			// number outside 1 to 50 is still cached and still raises the camera speed. It matches
			// no branch, though, so every other field keeps the last applied values.
			actualLevel=StageHandler.currentLevel;
			
			// Raised on every change whichever stage is entered, so going back from stage 5 to
			// stage 1 raises it too. Clear is the only place that lowers it.
			CAM_X_SPEED+=0.02f;
			if(CAM_X_SPEED>0.32f) CAM_X_SPEED=0.32f;
			
			// Branches are keyed by stage number, mostly in pairs. Each one assigns the same full
			// list of fields, so nothing carries over from the previous stage. The exception is
			// MIN_DIST_BTW_SPIKES, which branches for stages below 25 and stages 27 and 28 leave
			// untouched.
			if(actualLevel==1 || actualLevel==2)
			{
				MIN_X_PLATFORMS_DIST=0.10f;
				MAX_X_PLATFORMS_DIST=0.15f;
				// Both Y ends are 0 here, as on stages 3-4, 11-12, 21-22, 25, 26, 29-30 and 41-44,
				// so the vertical range has zero width.
				MIN_Y_PLATFORMS_DIST=0;
				MAX_Y_PLATFORMS_DIST=0;
				
				// 30+70 = 100 across the nine platform weights, with only PLATFORM_01 and
				// PLATFORM_02 in use.
				PLATFORM_01_PREF=30;
				PLATFORM_02_PREF=70;
				PLATFORM_03_PREF=0;
				PLATFORM_04_PREF=0;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=0;
				
				CHEST_SMALL_SINGLE_PREF=24;
				CHEST_BIG_SINGLE_PREF=6;
				CHESTS_01_PREF=0;
				CHESTS_02_PREF=0;
				CHESTS_03_PREF=0;
				// Bamboo takes 50 of the 100-point pool on these two stages, the largest single
				// share in this branch.
				BAMBOO_SINGLE_PREF=50;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				

				BRICK_SPIKED_01_SINGLE_PREF=10;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=0;
				BRICKS_SPIKED_02_PREF=0;
				
				
				// With ENEMY_A01_COUNT at 2, ENEMY_GEN_A01_COUNT is nonzero, at 1.
				ENEMY_GEN_A01_COUNT=1;
				ENEMY_A01_COUNT=2;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=0;
				ENEMY_A01_PREF=50;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=0;
				
				
				// T01 holds the whole T weight of 100, with a count of 6.
				ENEMY_T01_COUNT=6;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=100;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=0;
				
				// These are the starting lifetimes: BONUS_LIFE_TTL at its lowest of 1.0 and the
				// POW values at their highest of 40.0. Later branches move each toward the other
				// end.
				BONUS_LIFE_TTL=1.0f;
				BONUS_CAT_TTL=20.0f;
				BONUS_GOD_TTL=20.0f;
				
				POW_SWORD_TTL=40.0f;
				POW_SHURI_TTL=40.0f;
				POW_SANDALS_TTL=40.0f;
				
				// Both spear levels stay at 1 until stage 15, where MAX_TENGU_SPEAR_LV becomes 2.
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=1;
				
			//--------------- LEVEL 3-4 ---------------
			}else if(actualLevel==3 || actualLevel==4)
			{
				// The X range widens to 0.12 to 0.17 while the Y range stays flat.
				MIN_X_PLATFORMS_DIST=0.12f;
				MAX_X_PLATFORMS_DIST=0.17f;
				MIN_Y_PLATFORMS_DIST=0;
				MAX_Y_PLATFORMS_DIST=0;
				
				// 20+50+25+5 = 100, the first branch to give PLATFORM_03 and PLATFORM_04 any
				// weight.
				PLATFORM_01_PREF=20;
				PLATFORM_02_PREF=50;
				PLATFORM_03_PREF=25;
				PLATFORM_04_PREF=5;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=0;
				
				// The pool is 10+8+4+6 for chests, 30+18+4+10 for scenery and 7+3 for spiked
				// bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=10;
				CHEST_BIG_SINGLE_PREF=8;
				CHESTS_01_PREF=0;
				CHESTS_02_PREF=4;
				CHESTS_03_PREF=6;
				BAMBOO_SINGLE_PREF=30;
				BAMBOO_X3_PREF=18;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=4;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=7;
				BRICK_SPIKED_02_SINGLE_PREF=3;
				BRICKS_SPIKED_01_PREF=0;
				BRICKS_SPIKED_02_PREF=0;
				
				
				// ENEMY_GEN_A01_COUNT rises to 3 while ENEMY_A01 takes the whole A weight of 100.
				ENEMY_GEN_A01_COUNT=3;
				ENEMY_A01_COUNT=3;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=0;
				ENEMY_A01_PREF=100;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=0;
				
				ENEMY_T01_COUNT=3;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=100;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=0;
				
				// Lifetimes step toward the later values: life 3.0, cat 20.0, god 15.0 and each
				// POW 30.0.
				BONUS_LIFE_TTL=3.0f;
				BONUS_CAT_TTL=20.0f;
				BONUS_GOD_TTL=15.0f;
				
				POW_SWORD_TTL=30.0f;
				POW_SHURI_TTL=30.0f;
				POW_SANDALS_TTL=30.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=1;
				
			//--------------- LEVEL 5-6 ---------------
			}else if(actualLevel==5 || actualLevel==6)
			{
				// This is the first branch with a Y range on both sides of 0, from -0.1 to 0.1,
				// the same as the initializer range.
				MIN_X_PLATFORMS_DIST=0.12f;
				MAX_X_PLATFORMS_DIST=0.20f;
				MIN_Y_PLATFORMS_DIST=-0.1f;
				MAX_Y_PLATFORMS_DIST=0.1f;
				
				// 15+40+30+10+5 = 100, adding PLATFORM_05.
				PLATFORM_01_PREF=15;
				PLATFORM_02_PREF=40;
				PLATFORM_03_PREF=30;
				PLATFORM_04_PREF=10;
				PLATFORM_05_PREF=5;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=0;
				
				// The pool is 4+8+2+4+8 for chests, 20+29+10+5 for scenery and 5+5 for spiked
				// bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=4;
				CHEST_BIG_SINGLE_PREF=8;
				CHESTS_01_PREF=2;
				CHESTS_02_PREF=4;
				CHESTS_03_PREF=8;
				BAMBOO_SINGLE_PREF=20;
				BAMBOO_X3_PREF=29;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=5;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=0;
				BRICKS_SPIKED_02_PREF=0;
				
				
				ENEMY_GEN_A01_COUNT=2;
				ENEMY_A01_COUNT=3;
				ENEMY_A02_COUNT=1;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=1;
				// The A weights 55+35+10 = 100 are spread over A01, A02 and A04, matching the
				// three nonzero counts.
				ENEMY_A01_PREF=55;
				ENEMY_A02_PREF=35;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=10;
				
				ENEMY_T01_COUNT=4;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=100;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=5.0f;
				BONUS_CAT_TTL=15.0f;
				BONUS_GOD_TTL=10.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=20.0f;
				POW_SANDALS_TTL=20.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=1;
				
			//--------------- LEVEL 7-8 ---------------
			}else if(actualLevel==7 || actualLevel==8)
			{
				MIN_X_PLATFORMS_DIST=0.14f;
				MAX_X_PLATFORMS_DIST=0.20f;
				// The Y range lies wholly above 0 here, as on stage 18 and stages 31 to 40.
				MIN_Y_PLATFORMS_DIST=0.05f;
				MAX_Y_PLATFORMS_DIST=0.15f;
				
				// 15+35+25+15+5+5 = 100. PLATFORM_09 gets weight while PLATFORM_06 to PLATFORM_08
				// stay at 0.
				PLATFORM_01_PREF=15;
				PLATFORM_02_PREF=35;
				PLATFORM_03_PREF=25;
				PLATFORM_04_PREF=15;
				PLATFORM_05_PREF=5;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=5;
				
				CHEST_SMALL_SINGLE_PREF=4;
				CHEST_BIG_SINGLE_PREF=4;
				CHESTS_01_PREF=4;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=8;
				BAMBOO_SINGLE_PREF=18;
				BAMBOO_X3_PREF=29;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=4;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=3;
				BRICKS_SPIKED_02_PREF=0;
				
				
				// With ENEMY_A01_COUNT at 0, ENEMY_GEN_A01_COUNT is 0 too, and A02 and A04 split
				// the A weight 65 to 35.
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=3;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=1;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=65;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=35;
				
				// This is the first branch using two T types: counts 6 and 2, weights 60 and 40.
				ENEMY_T01_COUNT=6;
				ENEMY_T02_COUNT=2;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=60;
				ENEMY_T02_PREF=40;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=7.0f;
				BONUS_CAT_TTL=10.0f;
				BONUS_GOD_TTL=10.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=20.0f;
				POW_SANDALS_TTL=20.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=1;
				
			//--------------- LEVEL 9-10 ---------------
			}else if(actualLevel==9 || actualLevel==10)
			{
				MIN_X_PLATFORMS_DIST=0.14f;
				MAX_X_PLATFORMS_DIST=0.22f;
				// The Y range runs from -0.1 to 0, lying at or below 0.
				MIN_Y_PLATFORMS_DIST=-0.1f;
				MAX_Y_PLATFORMS_DIST=0;
				
				// 15+20+25+20+5+15 = 100.
				PLATFORM_01_PREF=15;
				PLATFORM_02_PREF=20;
				PLATFORM_03_PREF=25;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=5;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=15;
				
				CHEST_SMALL_SINGLE_PREF=4;
				CHEST_BIG_SINGLE_PREF=4;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				BAMBOO_SINGLE_PREF=24;
				BAMBOO_X3_PREF=14;
				FOX_STATUE_SINGLE_PREF=0;
				// Stages 9 and 10 share this branch but differ in two pool weights: lantern 5 and
				// country house 10 on stage 9, and lantern 0 and country house 15 on stage 10.
				// Both pairs add 15 to the other 85, so each stage's pool still totals 100. Inside
				// this branch the stage is 9 or 10, so exactly one assignment runs.
				if(actualLevel==9) LANTERN_SINGLE_PREF=5;
				else if(actualLevel==10) LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				if(actualLevel==9) HOUSE_COUNTRY_SINGLE_PREF=10;
				else if(actualLevel==10) HOUSE_COUNTRY_SINGLE_PREF=15;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=4;
				BRICKS_SPIKED_02_PREF=0;
				
				
				ENEMY_GEN_A01_COUNT=3;
				ENEMY_A01_COUNT=4;
				ENEMY_A02_COUNT=2;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=0;
				ENEMY_A01_PREF=50;
				ENEMY_A02_PREF=50;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=0;
				
				// The T weights are 40+25+35 = 100, with T04 appearing at a count of 1.
				ENEMY_T01_COUNT=6;
				ENEMY_T02_COUNT=3;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=1;
				ENEMY_T01_PREF=40;
				ENEMY_T02_PREF=25;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=35;
				
				// All three BONUS lifetimes meet at 9.0 here.
				BONUS_LIFE_TTL=9.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=9.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=20.0f;
				POW_SANDALS_TTL=20.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=1;
				
			//--------------- LEVEL 11-12 ---------------
			}else if(actualLevel==11 || actualLevel==12)
			{
				// The widest X range so far, 0.15 to 0.25, with the Y range flat.
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.25f;
				MIN_Y_PLATFORMS_DIST=0;
				MAX_Y_PLATFORMS_DIST=0;
				
				// 25+40+30+5 = 100, using fewer platform types than stages 9 and 10.
				PLATFORM_01_PREF=25;
				PLATFORM_02_PREF=40;
				PLATFORM_03_PREF=30;
				PLATFORM_04_PREF=5;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=0;
				
				// Bamboo drops out and SAKURA_TREE_PREF takes 44. The pool is 3+3+6+6 for chests,
				// 4+10+10+44 for scenery and 14 for spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=3;
				CHEST_BIG_SINGLE_PREF=3;
				CHESTS_01_PREF=0;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=6;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=4;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=10;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=44;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=0;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=14;
				BRICKS_SPIKED_02_PREF=0;
				
				
				ENEMY_GEN_A01_COUNT=2;
				ENEMY_A01_COUNT=4;
				ENEMY_A02_COUNT=3;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=0;
				ENEMY_A01_PREF=25;
				ENEMY_A02_PREF=75;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=0;
				
				// T01 drops to 0 in both count and weight, and T02 and T03 split the weight 65 to
				// 35.
				ENEMY_T01_COUNT=0;
				ENEMY_T02_COUNT=8;
				ENEMY_T03_COUNT=1;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=0;
				ENEMY_T02_PREF=65;
				ENEMY_T03_PREF=35;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=9.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=20.0f;
				// POW_SANDALS_TTL separates from the other two POW values here, at 15.0.
				POW_SANDALS_TTL=15.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=1;
				
			//--------------- LEVEL 13-14 ---------------
			}else if(actualLevel==13 || actualLevel==14)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.25f;
				// The Y range is -0.05 to 0.05.
				MIN_Y_PLATFORMS_DIST=-0.05f;
				MAX_Y_PLATFORMS_DIST=0.05f;
				
				// 10+30+25+15+5+5+5+5 = 100, the first branch giving weight to PLATFORM_06 and
				// PLATFORM_08.
				PLATFORM_01_PREF=10;
				PLATFORM_02_PREF=30;
				PLATFORM_03_PREF=25;
				PLATFORM_04_PREF=15;
				PLATFORM_05_PREF=5;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=5;
				PLATFORM_09_PREF=5;
				
				// The pool is 2+2+5+5+5 for chests, 2+2+10+15+35 for scenery and 7+5+5 for spiked
				// bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=2;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=2;
				LANTERN_SINGLE_PREF=2;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=15;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=35;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=7;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=5;
				BRICKS_SPIKED_02_PREF=0;
				
				
				ENEMY_GEN_A01_COUNT=3;
				ENEMY_A01_COUNT=4;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=1;
				// A01 and A04 split the A weight 65 to 35.
				ENEMY_A01_PREF=65;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=35;
				
				ENEMY_T01_COUNT=0;
				ENEMY_T02_COUNT=8;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=0;
				ENEMY_T02_PREF=60;
				ENEMY_T03_PREF=40;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=9.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=20.0f;
				POW_SANDALS_TTL=15.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=1;
				
			//--------------- LEVEL 15-16 ---------------
			}else if(actualLevel==15 || actualLevel==16)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.25f;
				// The Y range lies wholly below 0, from -0.15 to -0.05, and this is the only
				// branch where it does.
				MIN_Y_PLATFORMS_DIST=-0.15f;
				MAX_Y_PLATFORMS_DIST=-0.05f;
				
				// PLATFORM_01 drops to 0 here, and 15+20+30+15+5+5+10 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=15;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=30;
				PLATFORM_05_PREF=15;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=5;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=0;
				
				CHEST_SMALL_SINGLE_PREF=2;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=4;
				LANTERN_SINGLE_PREF=4;
				STONE_SMALL_SINGLE_PREF=8;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=16;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=30;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=7;
				BRICK_SPIKED_02_SINGLE_PREF=7;
				BRICKS_SPIKED_01_PREF=5;
				BRICKS_SPIKED_02_PREF=0;
				
				
				// ENEMY_A01_COUNT is 0, so ENEMY_GEN_A01_COUNT is 0 as well, and A02 takes 80 of
				// the A weight.
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=4;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=1;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=80;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=20;
				
				ENEMY_T01_COUNT=6;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=1;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=60;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=40;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=9.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=20.0f;
				POW_SANDALS_TTL=15.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				// This is the first branch where MAX_TENGU_SPEAR_LV exceeds MIN, at 1 and 2.
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 17 ---------------
			}else if(actualLevel==17)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.25f;
				MIN_Y_PLATFORMS_DIST=-0.1f;
				MAX_Y_PLATFORMS_DIST=0.1f;
				
				// Only PLATFORM_06 to PLATFORM_09 are used here: 20+40+30+10 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=0;
				PLATFORM_03_PREF=0;
				PLATFORM_04_PREF=0;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=20;
				PLATFORM_07_PREF=40;
				PLATFORM_08_PREF=30;
				PLATFORM_09_PREF=10;
				
				// Chests take 80 of the pool (30+30+5+5+10) and scenery takes 20 (5+5+10). Every
				// spiked-brick weight is 0, as again on stage 27.
				CHEST_SMALL_SINGLE_PREF=30;
				CHEST_BIG_SINGLE_PREF=30;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=10;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=5;
				LANTERN_SINGLE_PREF=5;
				STONE_SMALL_SINGLE_PREF=10;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=0;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=0;
				BRICKS_SPIKED_02_PREF=0;
				
				
				ENEMY_GEN_A01_COUNT=1;
				ENEMY_A01_COUNT=4;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=2;
				ENEMY_A01_PREF=60;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=40;
				
				// T01 and T03 have counts of 8 and 2 and split the T weight 65 to 35.
				ENEMY_T01_COUNT=8;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=65;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=35;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=9.0f;
				
				POW_SWORD_TTL=20.0f;
				// From here on POW_SHURI_TTL sits below POW_SWORD_TTL in every branch.
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=15.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;

			//--------------- LEVEL 18 ---------------
			}else if(actualLevel==18)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.25f;
				// The same Y range as stages 7 and 8, 0.05 to 0.15, wholly above 0.
				MIN_Y_PLATFORMS_DIST=0.05f;
				MAX_Y_PLATFORMS_DIST=0.15f;
				
				// 30+20+20+10+5+15 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=30;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=15;
				
				// The pool is 19 for chests, 4+8+20+30 for scenery and 5+7+7 for spiked bricks,
				// 100 in all.
				CHEST_SMALL_SINGLE_PREF=2;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=4;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=8;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=20;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=30;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=7;
				BRICKS_SPIKED_01_PREF=7;
				BRICKS_SPIKED_02_PREF=0;
				
				
				ENEMY_GEN_A01_COUNT=3;
				ENEMY_A01_COUNT=4;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=2;
				ENEMY_A01_PREF=60;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=40;
				
				// All four T types are in use for the first time, with weights 25+25+20+30 = 100.
				ENEMY_T01_COUNT=6;
				ENEMY_T02_COUNT=4;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=1;
				ENEMY_T01_PREF=25;
				ENEMY_T02_PREF=25;
				ENEMY_T03_PREF=20;
				ENEMY_T04_PREF=30;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=9.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=15.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;

			//--------------- LEVEL 19-20 ---------------
			}else if(actualLevel==19 || actualLevel==20)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.25f;
				// The Y range is -0.15 to 0.15.
				MIN_Y_PLATFORMS_DIST=-0.15f;
				MAX_Y_PLATFORMS_DIST=0.15f;
				
				// 10+15+25+30+5+15 = 100.
				PLATFORM_01_PREF=10;
				PLATFORM_02_PREF=15;
				PLATFORM_03_PREF=25;
				PLATFORM_04_PREF=30;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=5;
				PLATFORM_08_PREF=15;
				PLATFORM_09_PREF=0;
				
				CHEST_SMALL_SINGLE_PREF=5;
				CHEST_BIG_SINGLE_PREF=5;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=4;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				// Stages 19 and 20 differ in two pool weights: country house 20 and sakura 30 on
				// stage 19, and 0 and 50 on stage 20. Both pairs give 50, which together with 25
				// for chests, 4 for the fox statue and 21 for spiked bricks totals 100.
				if(actualLevel==19) HOUSE_COUNTRY_SINGLE_PREF=20;
				else if(actualLevel==20) HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				if(actualLevel==19) SAKURA_TREE_PREF=30;
				else if(actualLevel==20) SAKURA_TREE_PREF=50;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=7;
				BRICK_SPIKED_02_SINGLE_PREF=7;
				BRICKS_SPIKED_01_PREF=7;
				BRICKS_SPIKED_02_PREF=0;
				
				
				// Only A03 is used, with a count of 2 and weight 100. ENEMY_A01_COUNT is 0, so
				// ENEMY_GEN_A01_COUNT is 0.
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=2;
				ENEMY_A04_COUNT=0;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=100;
				ENEMY_A04_PREF=0;
				
				ENEMY_T01_COUNT=0;
				ENEMY_T02_COUNT=8;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=2;
				ENEMY_T01_PREF=0;
				ENEMY_T02_PREF=40;
				ENEMY_T03_PREF=20;
				ENEMY_T04_PREF=40;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				// BONUS_GOD_TTL stays at 7.0 in every branch from here through stage 50.
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=15.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 21-22 ---------------
			}else if(actualLevel==21 || actualLevel==22)
			{
				// The X range narrows to 0.15 to 0.20 while the Y range is flat.
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.20f;
				MIN_Y_PLATFORMS_DIST=0;
				MAX_Y_PLATFORMS_DIST=0;
				
				// 10+25+20+20+10+5+5+5 = 100.
				PLATFORM_01_PREF=10;
				PLATFORM_02_PREF=25;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=5;
				PLATFORM_09_PREF=5;
				
				// Single chests drop to 0 and town houses replace country houses. The pool is 15
				// for chests, 5+10+28+24 for scenery and 6+8+4 for spiked bricks, 100 in all, with
				// BRICKS_SPIKED_02 weighted for the first time.
				CHEST_SMALL_SINGLE_PREF=0;
				CHEST_BIG_SINGLE_PREF=0;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=5;
				LANTERN_SINGLE_PREF=10;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=28;
				SAKURA_TREE_PREF=24;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=6;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=8;
				BRICKS_SPIKED_02_PREF=4;
				
				
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=4;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=0;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=100;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=0;
				
				// T01 and T04 have counts of 10 and 1 and split the T weight 50 to 50.
				ENEMY_T01_COUNT=10;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=1;
				ENEMY_T01_PREF=50;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=50;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				// POW_SANDALS_TTL falls to 10.0 here.
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 23-24 ---------------
			}else if(actualLevel==23 || actualLevel==24)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.20f;
				// The Y range is -0.15 to 0.15 with an X range of 0.15 to 0.20.
				MIN_Y_PLATFORMS_DIST=-0.15f;
				MAX_Y_PLATFORMS_DIST=0.15f;
				
				// 5+15+20+30+10+5+10+5 = 100.
				PLATFORM_01_PREF=5;
				PLATFORM_02_PREF=15;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=30;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=5;
				
				// The pool is 4+15 for chests, 15+24+27 for scenery and 5+5+5 for spiked bricks,
				// 100 in all.
				CHEST_SMALL_SINGLE_PREF=2;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=15;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=24;
				SAKURA_TREE_PREF=27;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=5;
				BRICKS_SPIKED_02_PREF=5;
				
				
				// Only A04 is used, with a count of 2 and weight 100.
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=2;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=100;
				
				// T01 has a count of 12, and T01 and T04 split the weight 65 to 35.
				ENEMY_T01_COUNT=12;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=1;
				ENEMY_T01_PREF=65;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=35;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 25 ---------------
			}else if(actualLevel==25)
			{
				// The minimum X gap rises to 0.20, above the 0.15 used by every branch before it.
				MIN_X_PLATFORMS_DIST=0.20f;
				MAX_X_PLATFORMS_DIST=0.25f;
				MIN_Y_PLATFORMS_DIST=0;
				MAX_Y_PLATFORMS_DIST=0;
				
				// Only PLATFORM_03 to PLATFORM_05 are used: 25+50+25 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=0;
				PLATFORM_03_PREF=25;
				PLATFORM_04_PREF=50;
				PLATFORM_05_PREF=25;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=0;
				// Stage 25 is the first stage to set the spike spacing. Stage 26 sets it back to
				// 0.4, which 27 and 28 keep.
				MIN_DIST_BTW_SPIKES=0.3f;
				
				// The pool is 10 for chests, 15+20+10 for scenery and 10+10+15+10 for spiked
				// bricks. At 45, spiked bricks take a larger share here than in any other branch.
				CHEST_SMALL_SINGLE_PREF=5;
				CHEST_BIG_SINGLE_PREF=5;
				CHESTS_01_PREF=0;
				CHESTS_02_PREF=0;
				CHESTS_03_PREF=0;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=15;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=20;
				SAKURA_TREE_PREF=10;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=10;
				BRICK_SPIKED_02_SINGLE_PREF=10;
				BRICKS_SPIKED_01_PREF=15;
				BRICKS_SPIKED_02_PREF=10;
				
				
				// A02 and A04 split the A weight 20 to 80.
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=2;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=2;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=20;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=80;
				
				ENEMY_T01_COUNT=8;
				ENEMY_T02_COUNT=4;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=75;
				ENEMY_T02_PREF=25;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 26 ---------------
			}else if(actualLevel==26)
			{
				// The X range is 0.18 to 0.23 and the Y range is flat.
				MIN_X_PLATFORMS_DIST=0.18f;
				MAX_X_PLATFORMS_DIST=0.23f;
				MIN_Y_PLATFORMS_DIST=0;
				MAX_Y_PLATFORMS_DIST=0;
				
				// 25+30+20+15+10 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=25;
				PLATFORM_03_PREF=30;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=15;
				PLATFORM_09_PREF=10;
				// Stages 27 and 28 do not set this spacing, so they use whatever the previously
				// applied stage left: 0.4 after this stage or after Clear, and 0.3 if stage 25 was
				// the last applied.
				MIN_DIST_BTW_SPIKES=0.4f;
				
				// The pool is 18 for chests, 15+28+20 for scenery and 4+10+5 for spiked bricks,
				// 100 in all.
				CHEST_SMALL_SINGLE_PREF=0;
				CHEST_BIG_SINGLE_PREF=0;
				CHESTS_01_PREF=6;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=6;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=15;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=28;
				SAKURA_TREE_PREF=20;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=4;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=5;
				
				
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=2;
				ENEMY_A03_COUNT=3;
				ENEMY_A04_COUNT=0;
				// A02 and A03 split the A weight 10 to 90.
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=10;
				ENEMY_A03_PREF=90;
				ENEMY_A04_PREF=0;
				
				ENEMY_T01_COUNT=10;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=2;
				ENEMY_T01_PREF=75;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=25;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 27 ---------------
			}else if(actualLevel==27)
			{
				MIN_X_PLATFORMS_DIST=0.20f;
				MAX_X_PLATFORMS_DIST=0.25f;
				// This is the widest Y range of any branch, -0.25 to 0.25.
				MIN_Y_PLATFORMS_DIST=-0.25f;
				MAX_Y_PLATFORMS_DIST=0.25f;
				
				// 20+30+30+20 = 100 over PLATFORM_05, 07, 08 and 09.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=0;
				PLATFORM_03_PREF=0;
				PLATFORM_04_PREF=0;
				PLATFORM_05_PREF=20;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=30;
				PLATFORM_08_PREF=30;
				PLATFORM_09_PREF=20;
				
				// Chests take 85 of the pool (30+30+5+10+10) and scenery takes 15, with no spiked
				// bricks.
				CHEST_SMALL_SINGLE_PREF=30;
				CHEST_BIG_SINGLE_PREF=30;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=10;
				CHESTS_03_PREF=10;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=5;
				LANTERN_SINGLE_PREF=10;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=0;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=0;
				BRICKS_SPIKED_02_PREF=0;
				
				
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=3;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=2;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=50;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=50;
				
				// T01 and T02 have counts of 10 and 4 and split the T weight 70 to 30.
				ENEMY_T01_COUNT=10;
				ENEMY_T02_COUNT=4;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=0;
				ENEMY_T01_PREF=70;
				ENEMY_T02_PREF=30;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 28 ---------------
			}else if(actualLevel==28)
			{
				MIN_X_PLATFORMS_DIST=0.18f;
				MAX_X_PLATFORMS_DIST=0.23f;
				// The X range is 0.18 to 0.23 and the Y range is -0.20 to 0.20.
				MIN_Y_PLATFORMS_DIST=-0.20f;
				MAX_Y_PLATFORMS_DIST=0.20f;
				
				// 10+30+20+15+15+10 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=10;
				PLATFORM_03_PREF=30;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=15;
				PLATFORM_06_PREF=15;
				PLATFORM_07_PREF=0;
				PLATFORM_08_PREF=0;
				PLATFORM_09_PREF=10;
				
				// The pool is 2+20 for chests, 5+5+28+20 for scenery and 10+10 for spiked bricks,
				// 100 in all.
				CHEST_SMALL_SINGLE_PREF=1;
				CHEST_BIG_SINGLE_PREF=1;
				CHESTS_01_PREF=6;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=8;
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=5;
				LANTERN_SINGLE_PREF=5;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=28;
				SAKURA_TREE_PREF=20;
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=0;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=10;
				
				
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=3;
				ENEMY_A03_COUNT=3;
				ENEMY_A04_COUNT=0;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=50;
				ENEMY_A03_PREF=50;
				ENEMY_A04_PREF=0;
				
				// The T counts are 12, 2 and 2, with weights 50+10+40 = 100.
				ENEMY_T01_COUNT=12;
				ENEMY_T02_COUNT=2;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=2;
				ENEMY_T01_PREF=50;
				ENEMY_T02_PREF=10;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=40;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=20.0f;
				POW_SHURI_TTL=15.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 29-30 ---------------
			}else if(actualLevel==29 || actualLevel==30)
			{
				MIN_X_PLATFORMS_DIST=0.20f;
				MAX_X_PLATFORMS_DIST=0.25f;
				MIN_Y_PLATFORMS_DIST=0;
				MAX_Y_PLATFORMS_DIST=0;
				
				// 15+30+35+15+5 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=15;
				PLATFORM_03_PREF=30;
				PLATFORM_04_PREF=35;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=15;
				PLATFORM_08_PREF=5;
				PLATFORM_09_PREF=0;
				// From here on every branch sets the spike spacing: 0.25 on stages 29 and 30, and
				// 0.35 on stages 31 to 50.
				MIN_DIST_BTW_SPIKES=0.25f;
				
				// Stages 29 and 30 differ only in pool weights, and each stage's pool still adds
				// up to 100. Stage 29 gets 22 for chests, 10 lantern, 20 town house, 28 sakura and
				// 5+15 spiked bricks. Stage 30 gets 65 for chests, 10 fox statue and 10+15 spiked
				// bricks.
				if(actualLevel==29)
				{
					CHEST_SMALL_SINGLE_PREF=1;
					CHEST_BIG_SINGLE_PREF=1;
					CHESTS_01_PREF=6;
					CHESTS_02_PREF=6;
					CHESTS_03_PREF=8;

				}else if(actualLevel==30)
				{
					CHEST_SMALL_SINGLE_PREF=20;
					CHEST_BIG_SINGLE_PREF=15;
					CHESTS_01_PREF=8;
					CHESTS_02_PREF=10;
					CHESTS_03_PREF=12;
				}
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				
				// Inside this branch the stage is 29 or 30, so each of these if/else-if pairs runs
				// exactly one assignment.
				if(actualLevel==29) FOX_STATUE_SINGLE_PREF=0;
				else if(actualLevel==30) FOX_STATUE_SINGLE_PREF=10;
				
				
				if(actualLevel==29) LANTERN_SINGLE_PREF=10;
				else if(actualLevel==30) LANTERN_SINGLE_PREF=0;
				
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				
				HOUSE_COUNTRY_SINGLE_PREF=0;
				
				if(actualLevel==29)
				{
					HOUSE_TOWN_SINGLE_PREF=20;
					SAKURA_TREE_PREF=28;
				}else if(actualLevel==30)
				{
					HOUSE_TOWN_SINGLE_PREF=0;
					SAKURA_TREE_PREF=0;
				}
				
				BONSAI_TREE_PREF=0;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=0;
				if(actualLevel==29)  BRICK_SPIKED_02_SINGLE_PREF=5;
				else if(actualLevel==30)  BRICK_SPIKED_02_SINGLE_PREF=10;
				
				BRICKS_SPIKED_01_PREF=0;
				BRICKS_SPIKED_02_PREF=15;
				
				
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=3;
				ENEMY_A03_COUNT=4;
				ENEMY_A04_COUNT=1;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=50;
				ENEMY_A03_PREF=50;
				ENEMY_A04_PREF=0;
				
				// T01 reaches a count of 16 here, alongside 2 for T04, with the weight split 50 to
				// 50.
				ENEMY_T01_COUNT=16;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=2;
				ENEMY_T01_PREF=50;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=50;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				// POW_SWORD_TTL and POW_SHURI_TTL fall to 15.0 and 10.0.
				POW_SWORD_TTL=15.0f;
				POW_SHURI_TTL=10.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 31-32 ---------------
			}else if(actualLevel==31 || actualLevel==32)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				// MAX_X_PLATFORMS_DIST rises to 0.30 and keeps that value through stage 48.
				MAX_X_PLATFORMS_DIST=0.30f;
				MIN_Y_PLATFORMS_DIST=0.05f;
				MAX_Y_PLATFORMS_DIST=0.20f;
				
				// 15+20+25+10+5+10+10+5 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=15;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=25;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=10;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=5;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 15 for chests, 25 triple bamboo, 5 fox statue, 5+15 stone, 5 country
				// house, 10 bonsai and 5+10+5 spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=0;
				CHEST_BIG_SINGLE_PREF=0;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=5;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=25;
				FOX_STATUE_SINGLE_PREF=5;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=5;
				STONE_BIG_SINGLE_PREF=15;
				HOUSE_COUNTRY_SINGLE_PREF=5;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=10;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=0;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=5;
				
				
				// ENEMY_GEN_A01_COUNT returns to 2 because ENEMY_A01_COUNT is 4 again. The A
				// weights are 30+60+10.
				ENEMY_GEN_A01_COUNT=2;
				ENEMY_A01_COUNT=4;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=4;
				ENEMY_A04_COUNT=1;
				ENEMY_A01_PREF=30;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=60;
				ENEMY_A04_PREF=10;
				
				ENEMY_T01_COUNT=4;
				ENEMY_T02_COUNT=4;
				ENEMY_T03_COUNT=1;
				ENEMY_T04_COUNT=0;
				// T03 takes 60 of the T weight with a count of 1.
				ENEMY_T01_PREF=20;
				ENEMY_T02_PREF=20;
				ENEMY_T03_PREF=60;
				ENEMY_T04_PREF=0;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=15.0f;
				POW_SHURI_TTL=10.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 33-34 ---------------
			}else if(actualLevel==33 || actualLevel==34)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				// The Y range is 0.10 to 0.20, the narrowest range lying wholly above 0.
				MIN_Y_PLATFORMS_DIST=0.10f;
				MAX_Y_PLATFORMS_DIST=0.20f;
				
				// 20+20+25+5+15+10+5 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=0;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=25;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=15;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=5;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 20 for chests, 10 bamboo, 5+15 stone, 25 bonsai and 5+5+10+5 spiked
				// bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=1;
				CHEST_BIG_SINGLE_PREF=1;
				CHESTS_01_PREF=6;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=6;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=10;
				FOX_STATUE_SINGLE_PREF=0;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=5;
				STONE_BIG_SINGLE_PREF=15;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=25;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=5;
				
				
				ENEMY_GEN_A01_COUNT=2;
				ENEMY_A01_COUNT=4;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=4;
				ENEMY_A04_COUNT=1;
				// The A weights are 20+50+30 over A01, A03 and A04.
				ENEMY_A01_PREF=20;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=50;
				ENEMY_A04_PREF=30;
				
				ENEMY_T01_COUNT=6;
				ENEMY_T02_COUNT=2;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=1;
				// The T weights are 20+10+40+30 = 100.
				ENEMY_T01_PREF=20;
				ENEMY_T02_PREF=10;
				ENEMY_T03_PREF=40;
				ENEMY_T04_PREF=30;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=9.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=15.0f;
				POW_SHURI_TTL=10.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				// MAX_TENGU_SPEAR_LV reaches 3 for the first time.
				MAX_TENGU_SPEAR_LV=3;
				
			//--------------- LEVEL 35-36 ---------------
			}else if(actualLevel==35 || actualLevel==36)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				MIN_Y_PLATFORMS_DIST=0.05f;
				MAX_Y_PLATFORMS_DIST=0.20f;
				
				// PLATFORM_01 to PLATFORM_03 are all 0 here, and 20+20+10+20+20+10 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=0;
				PLATFORM_03_PREF=0;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=20;
				PLATFORM_06_PREF=10;
				PLATFORM_07_PREF=20;
				PLATFORM_08_PREF=20;
				PLATFORM_09_PREF=10;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 22 for chests, 5 bamboo, 3 fox statue, 3+13 stone, 25 bonsai and
				// 7+7+10+5 spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=2;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=6;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=6;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=5;
				FOX_STATUE_SINGLE_PREF=3;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=3;
				STONE_BIG_SINGLE_PREF=13;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=25;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=7;
				BRICK_SPIKED_02_SINGLE_PREF=7;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=5;
				
				
				// ENEMY_A01_COUNT rises to 6 while ENEMY_GEN_A01_COUNT is 1. The A weights are
				// 20+50+30.
				ENEMY_GEN_A01_COUNT=1;
				ENEMY_A01_COUNT=6;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=4;
				ENEMY_A04_COUNT=2;
				ENEMY_A01_PREF=20;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=50;
				ENEMY_A04_PREF=30;
				
				ENEMY_T01_COUNT=8;
				ENEMY_T02_COUNT=6;
				ENEMY_T03_COUNT=1;
				ENEMY_T04_COUNT=2;
				// The T weights are 40+40+20 over T01, T02 and T04.
				ENEMY_T01_PREF=40;
				ENEMY_T02_PREF=40;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=20;
				
				BONUS_LIFE_TTL=10.0f;
				// BONUS_CAT_TTL falls to 7.0.
				BONUS_CAT_TTL=7.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=15.0f;
				POW_SHURI_TTL=10.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=3;

			//--------------- LEVEL 37-38 ---------------
			}else if(actualLevel==37 || actualLevel==38)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				MIN_Y_PLATFORMS_DIST=0.05f;
				MAX_Y_PLATFORMS_DIST=0.20f;
				
				// 5+15+30+15+5+15+10+5 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=5;
				PLATFORM_03_PREF=15;
				PLATFORM_04_PREF=30;
				PLATFORM_05_PREF=15;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=15;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=5;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 17 for chests, 3 fox statue, 3+13 stone, 35 bonsai and 7+7+10+5
				// spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=2;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=4;
				CHESTS_02_PREF=4;
				CHESTS_03_PREF=5;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=3;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=3;
				STONE_BIG_SINGLE_PREF=13;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=35;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=7;
				BRICK_SPIKED_02_SINGLE_PREF=7;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=5;
				
				
				ENEMY_GEN_A01_COUNT=2;
				ENEMY_A01_COUNT=6;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=3;
				ENEMY_A04_COUNT=3;
				// The A weights are 30+40+30 over A01, A03 and A04.
				ENEMY_A01_PREF=30;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=40;
				ENEMY_A04_PREF=30;
				
				ENEMY_T01_COUNT=6;
				ENEMY_T02_COUNT=6;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=1;
				// All four T types are used, with weights 30+30+20+20.
				ENEMY_T01_PREF=30;
				ENEMY_T02_PREF=30;
				ENEMY_T03_PREF=20;
				ENEMY_T04_PREF=20;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=7.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=15.0f;
				POW_SHURI_TTL=10.0f;
				POW_SANDALS_TTL=10.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=3;
				
			//--------------- LEVEL 39-40 ---------------
			}else if(actualLevel==39 || actualLevel==40)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				MIN_Y_PLATFORMS_DIST=0.05f;
				MAX_Y_PLATFORMS_DIST=0.20f;
				
				// 25+10+40+20+5 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=0;
				PLATFORM_03_PREF=0;
				PLATFORM_04_PREF=25;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=40;
				PLATFORM_08_PREF=20;
				PLATFORM_09_PREF=5;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 43 for chests, 7 fox statue, 20 bonsai and 5+5+10+10 spiked bricks,
				// 100 in all.
				CHEST_SMALL_SINGLE_PREF=12;
				CHEST_BIG_SINGLE_PREF=10;
				CHESTS_01_PREF=7;
				CHESTS_02_PREF=7;
				CHESTS_03_PREF=7;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=7;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=20;
				SHRINE_COLUMN_PREF=0;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=10;
				
				
				// ENEMY_A01_COUNT is 0, so ENEMY_GEN_A01_COUNT is 0 as well. A03 and A04 split the
				// A weight 65 to 35.
				ENEMY_GEN_A01_COUNT=0;
				ENEMY_A01_COUNT=0;
				ENEMY_A02_COUNT=0;
				ENEMY_A03_COUNT=6;
				ENEMY_A04_COUNT=1;
				ENEMY_A01_PREF=0;
				ENEMY_A02_PREF=0;
				ENEMY_A03_PREF=65;
				ENEMY_A04_PREF=35;
				
				ENEMY_T01_COUNT=0;
				// T02 reaches a count of 12 and T01 drops to 0.
				ENEMY_T02_COUNT=12;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=2;
				ENEMY_T01_PREF=0;
				ENEMY_T02_PREF=30;
				ENEMY_T03_PREF=30;
				ENEMY_T04_PREF=40;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=7.0f;
				BONUS_GOD_TTL=7.0f;
				
				// The POW lifetimes fall to 10, 9 and 9.
				POW_SWORD_TTL=10.0f;
				POW_SHURI_TTL=9.0f;
				POW_SANDALS_TTL=9.0f;
				
				// Both spear levels are fixed at 2, the first branch with MIN above 1.
				MIN_TENGU_SPEAR_LV=2;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 41-42 ---------------
			}else if(actualLevel==41 || actualLevel==42)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				MIN_Y_PLATFORMS_DIST=0f;
				MAX_Y_PLATFORMS_DIST=0f;
				
				// 15+20+20+10+10+5+10+10 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=15;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=10;
				PLATFORM_07_PREF=5;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=10;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 20 for chests, 5+5 fox statue and lantern, 10 bonsai, 30 shrine
				// column and 5+5+10+10 spiked bricks, 100 in all. SHRINE_COLUMN_PREF is weighted
				// for the first time.
				CHEST_SMALL_SINGLE_PREF=3;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=0;
				CHESTS_02_PREF=5;
				CHESTS_03_PREF=10;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=5;
				LANTERN_SINGLE_PREF=5;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=10;
				SHRINE_COLUMN_PREF=30;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=10;
				BRICKS_SPIKED_02_PREF=10;
				
				
				// ENEMY_GEN_A01_COUNT reaches 4 and ENEMY_A01_COUNT is 6. The A weights are
				// 50+30+20.
				ENEMY_GEN_A01_COUNT=4;
				ENEMY_A01_COUNT=6;
				ENEMY_A02_COUNT=2;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=2;
				ENEMY_A01_PREF=50;
				ENEMY_A02_PREF=30;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=20;
				
				ENEMY_T01_COUNT=10;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=0;
				ENEMY_T04_COUNT=2;
				// T01 and T04 have counts of 10 and 2 and split the T weight 40 to 60.
				ENEMY_T01_PREF=40;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=0;
				ENEMY_T04_PREF=60;
				
				BONUS_LIFE_TTL=10.0f;
				// BONUS_CAT_TTL falls to 5.0 and stays there through stage 50.
				BONUS_CAT_TTL=5.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=10.0f;
				POW_SHURI_TTL=9.0f;
				POW_SANDALS_TTL=7.0f;
				
				// MIN returns to 1 after stages 39 and 40 set it to 2, so the spear levels do not
				// rise steadily with the stage.
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=3;				

			//--------------- LEVEL 43-44 ---------------
			}else if(actualLevel==43 || actualLevel==44)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				MIN_Y_PLATFORMS_DIST=0f;
				MAX_Y_PLATFORMS_DIST=0f;
				
				// 15+20+20+10+10+10+5+10 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=15;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=10;
				PLATFORM_07_PREF=10;
				PLATFORM_08_PREF=5;
				PLATFORM_09_PREF=10;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 24 for chests, 4 fox statue, 10 bonsai, 30 shrine column and
				// 5+5+12+10 spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=3;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=7;
				CHESTS_03_PREF=7;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=4;
				LANTERN_SINGLE_PREF=0;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=10;
				SHRINE_COLUMN_PREF=30;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=12;
				BRICKS_SPIKED_02_PREF=10;
				
				
				ENEMY_GEN_A01_COUNT=4;
				ENEMY_A01_COUNT=2;
				ENEMY_A02_COUNT=6;
				ENEMY_A03_COUNT=0;
				ENEMY_A04_COUNT=2;
				// The A weights are 30+50+20 with counts 2, 6 and 2.
				ENEMY_A01_PREF=30;
				ENEMY_A02_PREF=50;
				ENEMY_A03_PREF=0;
				ENEMY_A04_PREF=20;
				
				ENEMY_T01_COUNT=16;
				ENEMY_T02_COUNT=0;
				ENEMY_T03_COUNT=1;
				ENEMY_T04_COUNT=2;
				// The T counts are 16, 1 and 2, with weights 35+15+50.
				ENEMY_T01_PREF=35;
				ENEMY_T02_PREF=0;
				ENEMY_T03_PREF=15;
				ENEMY_T04_PREF=50;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=5.0f;
				BONUS_GOD_TTL=7.0f;
				
				// The POW lifetimes are 9, 7 and 5, with sandals back at the initializer value of
				// 5.0.
				POW_SWORD_TTL=9.0f;
				POW_SHURI_TTL=7.0f;
				POW_SANDALS_TTL=5.0f;
				
				MIN_TENGU_SPEAR_LV=1;
				MAX_TENGU_SPEAR_LV=3;
				
			//--------------- LEVEL 45-46 ---------------
			}else if(actualLevel==45 || actualLevel==46)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				// The Y range is -0.20 to 0.20.
				MIN_Y_PLATFORMS_DIST=-0.20f;
				MAX_Y_PLATFORMS_DIST=0.20f;
				
				// 25+20+20+10+10+10+5 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=25;
				PLATFORM_03_PREF=20;
				PLATFORM_04_PREF=20;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=10;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=5;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 23 for chests, 4+4 fox statue and lantern, 15 bonsai, 20 shrine
				// column and 5+5+12+12 spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=3;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=7;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=4;
				LANTERN_SINGLE_PREF=4;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=15;
				SHRINE_COLUMN_PREF=20;
				
				BRICK_SPIKED_01_SINGLE_PREF=5;
				BRICK_SPIKED_02_SINGLE_PREF=5;
				BRICKS_SPIKED_01_PREF=12;
				BRICKS_SPIKED_02_PREF=12;
				
				
				ENEMY_GEN_A01_COUNT=4;
				ENEMY_A01_COUNT=2;
				ENEMY_A02_COUNT=2;
				ENEMY_A03_COUNT=4;
				ENEMY_A04_COUNT=2;
				// All four A types are weighted, 20+20+40+20 = 100.
				ENEMY_A01_PREF=20;
				ENEMY_A02_PREF=20;
				ENEMY_A03_PREF=40;
				ENEMY_A04_PREF=20;

				ENEMY_T01_COUNT=0;
				// T02 reaches a count of 16 while T01 is 0.
				ENEMY_T02_COUNT=16;
				ENEMY_T03_COUNT=2;
				ENEMY_T04_COUNT=2;
				ENEMY_T01_PREF=0;
				ENEMY_T02_PREF=30;
				ENEMY_T03_PREF=20;
				ENEMY_T04_PREF=50;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=5.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=9.0f;
				POW_SHURI_TTL=7.0f;
				POW_SANDALS_TTL=5.0f;
				
				// Both spear levels are fixed at 2 again.
				MIN_TENGU_SPEAR_LV=2;
				MAX_TENGU_SPEAR_LV=2;				
				
			//--------------- LEVEL 47-48 ---------------
			}else if(actualLevel==47 || actualLevel==48)
			{
				MIN_X_PLATFORMS_DIST=0.15f;
				MAX_X_PLATFORMS_DIST=0.30f;
				// The Y range is -0.15 to 0.15.
				MIN_Y_PLATFORMS_DIST=-0.15f;
				MAX_Y_PLATFORMS_DIST=0.15f;
				
				// Four platform types share the weight equally at 25 each.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=0;
				PLATFORM_03_PREF=25;
				PLATFORM_04_PREF=25;
				PLATFORM_05_PREF=0;
				PLATFORM_06_PREF=0;
				PLATFORM_07_PREF=25;
				PLATFORM_08_PREF=25;
				PLATFORM_09_PREF=0;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 23 for chests, 3+3 fox statue and lantern, 14 bonsai, 19 shrine
				// column and 6+6+13+13 spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=3;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=7;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=3;
				LANTERN_SINGLE_PREF=3;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=14;
				SHRINE_COLUMN_PREF=19;
				
				BRICK_SPIKED_01_SINGLE_PREF=6;
				BRICK_SPIKED_02_SINGLE_PREF=6;
				BRICKS_SPIKED_01_PREF=13;
				BRICKS_SPIKED_02_PREF=13;
				
				
				ENEMY_GEN_A01_COUNT=4;
				ENEMY_A01_COUNT=1;
				ENEMY_A02_COUNT=1;
				ENEMY_A03_COUNT=6;
				ENEMY_A04_COUNT=1;
				// The A weights stay 20+20+40+20, with counts 1, 1, 6 and 1.
				ENEMY_A01_PREF=20;
				ENEMY_A02_PREF=20;
				ENEMY_A03_PREF=40;
				ENEMY_A04_PREF=20;

				ENEMY_T01_COUNT=10;
				ENEMY_T02_COUNT=10;
				ENEMY_T03_COUNT=3;
				ENEMY_T04_COUNT=3;
				// The T counts are 10, 10, 3 and 3, with weights 20+20+30+30.
				ENEMY_T01_PREF=20;
				ENEMY_T02_PREF=20;
				ENEMY_T03_PREF=30;
				ENEMY_T04_PREF=30;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=5.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=9.0f;
				POW_SHURI_TTL=7.0f;
				POW_SANDALS_TTL=5.0f;
				
				MIN_TENGU_SPEAR_LV=2;
				MAX_TENGU_SPEAR_LV=2;
				
			//--------------- LEVEL 49-50 ---------------
			}else if(actualLevel==49 || actualLevel==50)
			{
				// This branch has the largest X gaps of any, 0.25 to 0.35.
				MIN_X_PLATFORMS_DIST=0.25f;
				MAX_X_PLATFORMS_DIST=0.35f;
				MIN_Y_PLATFORMS_DIST=-0.10f;
				MAX_Y_PLATFORMS_DIST=0.10f;
				
				// 10+30+15+10+5+15+10+5 = 100.
				PLATFORM_01_PREF=0;
				PLATFORM_02_PREF=10;
				PLATFORM_03_PREF=30;
				PLATFORM_04_PREF=15;
				PLATFORM_05_PREF=10;
				PLATFORM_06_PREF=5;
				PLATFORM_07_PREF=15;
				PLATFORM_08_PREF=10;
				PLATFORM_09_PREF=5;
				MIN_DIST_BTW_SPIKES=0.35f;
				
				// The pool is 23 for chests, 3+3 fox statue and lantern, 14 bonsai, 18 shrine
				// column and 6+6+14+13 spiked bricks, 100 in all.
				CHEST_SMALL_SINGLE_PREF=3;
				CHEST_BIG_SINGLE_PREF=2;
				CHESTS_01_PREF=5;
				CHESTS_02_PREF=6;
				CHESTS_03_PREF=7;
				
				BAMBOO_SINGLE_PREF=0;
				BAMBOO_X3_PREF=0;
				FOX_STATUE_SINGLE_PREF=3;
				LANTERN_SINGLE_PREF=3;
				STONE_SMALL_SINGLE_PREF=0;
				STONE_BIG_SINGLE_PREF=0;
				HOUSE_COUNTRY_SINGLE_PREF=0;
				HOUSE_TOWN_SINGLE_PREF=0;
				SAKURA_TREE_PREF=0;
				BONSAI_TREE_PREF=14;
				SHRINE_COLUMN_PREF=18;
				
				BRICK_SPIKED_01_SINGLE_PREF=6;
				BRICK_SPIKED_02_SINGLE_PREF=6;
				BRICKS_SPIKED_01_PREF=14;
				BRICKS_SPIKED_02_PREF=13;
				
				
				ENEMY_GEN_A01_COUNT=4;
				ENEMY_A01_COUNT=1;
				ENEMY_A02_COUNT=1;
				ENEMY_A03_COUNT=6;
				ENEMY_A04_COUNT=1;
				ENEMY_A01_PREF=20;
				ENEMY_A02_PREF=20;
				ENEMY_A03_PREF=40;
				ENEMY_A04_PREF=20;

				ENEMY_T01_COUNT=12;
				ENEMY_T02_COUNT=10;
				ENEMY_T03_COUNT=4;
				ENEMY_T04_COUNT=4;
				// The T counts are 12, 10, 4 and 4, with weights 20+15+25+40.
				ENEMY_T01_PREF=20;
				ENEMY_T02_PREF=15;
				ENEMY_T03_PREF=25;
				ENEMY_T04_PREF=40;
				
				BONUS_LIFE_TTL=10.0f;
				BONUS_CAT_TTL=5.0f;
				BONUS_GOD_TTL=7.0f;
				
				POW_SWORD_TTL=9.0f;
				POW_SHURI_TTL=7.0f;
				POW_SANDALS_TTL=5.0f;
				
				// This is the only branch with MIN at 2 and MAX at 3.
				MIN_TENGU_SPEAR_LV=2;
				MAX_TENGU_SPEAR_LV=3;
			}
		}
		
	}
	
	/// <summary>
	/// Returns the component and every static to the initializer values, so the next run starts as
	/// if no stage had been applied. Zeroing actualLevel is what lets a restart on any nonzero
	/// stage number run the switch again; without it, restarting on the same stage would apply
	/// nothing.
	/// </summary>
	public void Clear ()
    {
		// Disabling first stops Update from applying stage values in later frames. Init turns the
		// component back on.
		this.enabled=false;
		
		actualLevel=0;
		
		// Restores the base speed, which the first stage change after Init raises to 0.28.
		CAM_X_SPEED=0.26f;
		
		MIN_X_PLATFORMS_DIST=0.10f;  //relative distance between platforms
		MAX_X_PLATFORMS_DIST=0.20f; //relative distance between platforms
		MIN_Y_PLATFORMS_DIST=-0.10f;  //relative distance between platforms
		MAX_Y_PLATFORMS_DIST=0.10f; //relative distance between platforms
	
		PLATFORM_01_PREF=100;
		PLATFORM_02_PREF=0;
		PLATFORM_03_PREF=0;
		PLATFORM_04_PREF=0;
		PLATFORM_05_PREF=0;
		PLATFORM_06_PREF=0;
		PLATFORM_07_PREF=0;
		PLATFORM_08_PREF=0;
		PLATFORM_09_PREF=0;
		
		// All four are restored here, although Update itself writes only MIN_DIST_BTW_SPIKES among
		// them.
		MAX_DIST_BTW_ELEMENTS=0.20f; //relative distance between elements
		MIN_DIST_BTW_ELEMENTS=0.01f; //relative distance between elements
		MIN_DIST_BTW_SPIKES=0.4f; //relative distance btw 2 spikes bricks
		MIN_DIST_BTW_SPEARS=1.2f; //relative distance btw 2 spears
		
		// Back to a single weight of 100 on small chests, which keeps the pool total at 100.
		CHEST_SMALL_SINGLE_PREF=100;
		CHEST_BIG_SINGLE_PREF=0;
		CHESTS_01_PREF=0;
		CHESTS_02_PREF=0;
		CHESTS_03_PREF=0;
		BAMBOO_SINGLE_PREF=0;
		BAMBOO_X3_PREF=0;
		FOX_STATUE_SINGLE_PREF=0;
		LANTERN_SINGLE_PREF=0;
		STONE_SMALL_SINGLE_PREF=0;
		STONE_BIG_SINGLE_PREF=0;
		HOUSE_COUNTRY_SINGLE_PREF=0;
		HOUSE_TOWN_SINGLE_PREF=0;
		SAKURA_TREE_PREF=0;
		BONSAI_TREE_PREF=0;
		SHRINE_COLUMN_PREF=0;

		BRICK_SPIKED_01_SINGLE_PREF=0;
		BRICK_SPIKED_02_SINGLE_PREF=0;
		BRICKS_SPIKED_01_PREF=0;
		BRICKS_SPIKED_02_PREF=0;
		
		
		// Enemy counts and weights all return to 0 rather than to any stage's values. The first
		// stage change after Init fills them in again.
		ENEMY_GEN_A01_COUNT=0;
		ENEMY_A01_COUNT=0;
		ENEMY_A02_COUNT=0;
		ENEMY_A03_COUNT=0;
		ENEMY_A04_COUNT=0;
		ENEMY_A01_PREF=0;
		ENEMY_A02_PREF=0;
		ENEMY_A03_PREF=0;
		ENEMY_A04_PREF=0;
		
		ENEMY_T01_COUNT=0;
		ENEMY_T02_COUNT=0;
		ENEMY_T03_COUNT=0;
		ENEMY_T04_COUNT=0;
		ENEMY_T01_PREF=0;
		ENEMY_T02_PREF=0;
		ENEMY_T03_PREF=0;
		ENEMY_T04_PREF=0;
		
		// Each lifetime returns to 5.0, matching the field initializers.
		BONUS_LIFE_TTL=5.0f;
		BONUS_CAT_TTL=5.0f;
		BONUS_GOD_TTL=5.0f;
		
		POW_SWORD_TTL=5.0f;
		POW_SHURI_TTL=5.0f;
		POW_SANDALS_TTL=5.0f;
		
		// Both spear levels return to 1, the value the early stage branches also use.
		MIN_TENGU_SPEAR_LV=1;
		MAX_TENGU_SPEAR_LV=1;		
	}
	
	public void Main ()
    {
		
	}
	
	
	
}
