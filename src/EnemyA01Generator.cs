/*
 * Spawns a batch of enemies from its position once its vortex effect reports LIVE, spaced by a
 * fixed interval and each pushed by a random force. After the last spawn, or on a pending stage
 * transition during pause, it stops, turns the vortex ZOMBIE after VORTEX_MIN_TTL and then
 * deactivates itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyA01Generator : MonoBehaviour
{
	[System.NonSerialized]
	public static int IDLE;
	
	[System.NonSerialized]
	public static int GENERATING = 1;
	
	[System.NonSerialized]
	public static int STOP = 2;
	
	private int enemyCount;
	private float enemyFrequency;
	private float genTimer;
	private int generatorState;
	
	private Transform objectTransform;
	
	public EnemyA01GeneratorEffect effectScript;
	public Transform enemyA01Prefab;
		
	public EnemyA01Generator() {
		enemyCount = 1;
		enemyFrequency = 1f;
		generatorState = IDLE;
	}
	
	public void Awake() {
		objectTransform = transform;
	}
	
	public void Start() {
		
		// For a count of 5 this picks 2 to 5, as the int Random.Range excludes its upper bound; a
		// count of 1 can give 0, raised to 1.
		var minCount = (int)(LevelConfigurator.ENEMY_A01_COUNT*0.5f);
		
		enemyCount = Random.Range(minCount, LevelConfigurator.ENEMY_A01_COUNT+1);
		if(enemyCount == 0 && LevelConfigurator.ENEMY_A01_COUNT > 0) { enemyCount = 1; }
		
		// One second shared among the enemies, plus 0.1 s: 0.6 s apart for two, 0.3 s for five.
		enemyFrequency = 1f / enemyCount + 0.1f;
	}
	
	public void Update() {
		if(LoopHandler.gameInPause) { 
			if(StageHandler.needStageTransition && effectScript.effectState == EnemyA01GeneratorEffect.LIVE) {
				generatorState = STOP;
				StartCoroutine(Clear());
			}
			return; 
		}
		
		var dTime = Time.deltaTime;
		if(dTime >= 0.0625f) dTime = 0.0625f;
		
		//Create Vortex
		if(generatorState == IDLE) {
			
			if(effectScript.effectState == EnemyA01GeneratorEffect.LIVE) {
				generatorState = GENERATING;
				// Preloading a full interval makes the first enemy appear on the first generating
				// frame.
				genTimer = enemyFrequency;
				effectScript.enabled = true;
				 
			}
				
		//Create Enemies
		} else if(generatorState == GENERATING) {
			
			genTimer += dTime;
			if(genTimer >= enemyFrequency && enemyCount > 0) {
				// Subtracting keeps leftover time so spacing does not drift; at most one enemy
				// spawns per frame.
				genTimer -= enemyFrequency;
				enemyCount--;
				
				//*************************************************
				//*************CREATE ENEMIE INSTANCE **************
				//*************************************************
				
				var enemyInstance = (Transform) Instantiate(enemyA01Prefab, objectTransform.position, enemyA01Prefab.rotation);
				enemyInstance.parent = objectTransform;
				// x falls between -6 and 12 and y between -8 and 0.8; a component within [-1, 1]
				// becomes -1, so y always ends at -1 or below.
				var forceFactor = new Vector3(Random.Range(12f, -6f), Random.Range(0.8f, -8), 0);
				if(forceFactor.x <= 1 && forceFactor.x >= -1) forceFactor.x = -1;
				if(forceFactor.y <= 1 && forceFactor.y >= -1) forceFactor.y = -1;
				enemyInstance.rigidbody.AddRelativeForce(forceFactor, ForceMode.Force);
				
				if(enemyCount == 0) {
					generatorState = STOP;
					StartCoroutine(Clear());
				} 
			}
		}
		//Change Effect State
		else if(generatorState == STOP && effectScript.effectState == EnemyA01GeneratorEffect.ZOMBIE ){ 
			gameObject.active = false;
		}
		 
	}
	
	//Delay for Clear Effect
	public IEnumerator Clear() {
		// Holds the vortex for at least 1.5 s before it starts shrinking and fading.
		yield return new WaitForSeconds(EnemyA01GeneratorEffect.VORTEX_MIN_TTL);
		if(effectScript != null) effectScript.effectState = EnemyA01GeneratorEffect.ZOMBIE;
	}
}
