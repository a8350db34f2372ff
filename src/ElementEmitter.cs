/*
 * Emits one randomly chosen element at its own position, parented to its own parent, then destroys
 * itself on the next unpaused frame. emitTimer starts full, so the emission happens on the first
 * unpaused Update. A roll of 0 uses up that emission without spawning. Otherwise rolls of 1-75
 * give one of three fruits and 76-100 a bomb.
 */
using UnityEngine;

public class ElementEmitter : MonoBehaviour {
	// Public
	public Transform bombPrefab;
	public Transform fruit01Prefab;
	public Transform fruit02Prefab;
	public Transform fruit03Prefab;
	
	// Private
	private int 	emitCount;
	
	private float emitTimer;
	
	[System.NonSerialized]
	public static float EMIT_TTL = 0.5f;

	private Transform objectTransform;

	public ElementEmitter()
	{
		// Emissions left. With EMIT_TTL at 0.5, a larger count would space emissions half a second
		// apart.
		emitCount = 1;
		emitTimer = EMIT_TTL;
	}
	
	public void Awake()
	{
		objectTransform = transform;
	}
	
	public void Update()
	{
		if (LoopHandler.gameInPause) return;

		float step = Time.deltaTime;
		
		// Correct the SPIKES
		if(step >= 0.0625f) {
			step = 0.0625f;
		}
		
		if(emitCount > 0) {
			emitTimer += step;
			
			if(emitTimer >= EMIT_TTL) {
				emitTimer -= EMIT_TTL;
				emitCount--;
				
				Transform prefab = null;
				
				int rndSpendPoint = Random.Range(0, 101);
				 
				int rnd_01 = 75, rnd_02 = rnd_01 + 25;
				
				if(rndSpendPoint > 0 && rndSpendPoint <= rnd_01) {
					// The fruit roll runs from 1 to 100: 1-33, 34-66 and 67-100 pick the three
					// fruits.
					int rnd_fruit = Random.Range(1, 101);
					
					int rnd_fruit_01 = 33;
					int rnd_fruit_02 = rnd_fruit_01 + 33;
					int rnd_fruit_03 = rnd_fruit_02 + 34;
					
					if(rnd_fruit >= 1 && rnd_fruit <= rnd_fruit_01)
						prefab = fruit01Prefab;
					else if(rnd_fruit > rnd_fruit_01 && rnd_fruit <= rnd_fruit_02)
						prefab = fruit02Prefab;
					else if(rnd_fruit > rnd_fruit_02 && rnd_fruit <= rnd_fruit_03)
						prefab = fruit03Prefab;
				}
				else if(rndSpendPoint > rnd_01 && rndSpendPoint <= rnd_02) {
					prefab = bombPrefab;
				}
				else {
					return;
				}
			
				Transform emitInst = Instantiate(prefab, objectTransform.position, prefab.rotation) as Transform;
		
				emitInst.parent = objectTransform.parent;
			}
		}
		else {
			// Reached on the Update after the last emission.
			Destroy(gameObject);
		}
	}
}
