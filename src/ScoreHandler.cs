/*
 * Keeps the running score, coins, kills and hit-combo statistics in static fields, so any code can
 * call ComputeScore without holding an instance. ComputeScore adds points, applying a multiplier
 * that grows with the current combo length, and restarts the combo timer. Update ends a combo once
 * HIT_MIN_TIME passes without a new hit and animates the combo text: it pops up and scales back
 * down after each hit, then shrinks to nothing and hides when the combo ends. Awake must run
 * before ComputeScore, because ComputeScore scales the static textComboTransform that Awake
 * assigns.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ScoreHandler : MonoBehaviour {
	[NonSerialized]
	public static int SCALE_DOWN = 1;
	[NonSerialized]
	public static int FADE = 2;
	[NonSerialized]
	public static int IDLE = 3;
	[NonSerialized]
	public static float START_X_SCALE = 1.0f;
	[NonSerialized]
	public static float START_Y_SCALE = 1.0f;
	/// <summary>
	/// The combo text pops to 1.6 times its resting scale on every combo hit.
	/// </summary>
	[NonSerialized]
	public static float END_X_SCALE = START_X_SCALE * 1.6f;
	[NonSerialized]
	public static float END_Y_SCALE = START_Y_SCALE * 1.6f;
	[NonSerialized]
	public static float HIT_MIN_TIME = 1.5f;
	[NonSerialized]
	public static float comboTimer;
	[NonSerialized]
	public static int currentHitsCombo;
	[NonSerialized]
	public static int lastHitsCombo;
	[NonSerialized]
	public static float currentScore;
	[NonSerialized]
	public static float lastScore;
	[NonSerialized]
	public static int comboCount;
	[NonSerialized]
	public static int maxHitsCount;
	[NonSerialized]
	public static int coinsCount;
	[NonSerialized]
	public static int killsCount;
	[NonSerialized]
	public static int textComboState = IDLE;
	[NonSerialized]
	public static bool showComboStat;
	[NonSerialized]
	public static Transform textComboTransform;
	
	private Vector3 tmpVector = new Vector3(0.0f, 0.0f, 1.0f);
	public TextMesh textCombo;

	public void Awake() {
		textComboTransform = textCombo.transform;
	}

	public void Init(int startScore, int startCoins, int startKills) {
		this.enabled = true;

		comboTimer = 0;
		currentHitsCombo = lastHitsCombo = 0;
		
		// StageHandler.NONE means "start from zero"; any other value carries the total over.
		if(startScore == StageHandler.NONE)
			currentScore = lastScore = 0;
		else
			currentScore = lastScore = startScore;
			
		comboCount = maxHitsCount = 0;
		
		if(startCoins == StageHandler.NONE)
			coinsCount = 0;
		else
			coinsCount = startCoins;
		
		if(startKills == StageHandler.NONE)
			killsCount = 0;
		else
			killsCount = startKills;
			
		textComboState = IDLE;
		showComboStat = false;

		tmpVector = new Vector3(0.0f, 0.0f, 1.0f);
		
		textCombo.text = "x" + 0;
		textComboTransform.localScale = new Vector3(START_X_SCALE, START_Y_SCALE, 1.0f);
	}

	public void Update () {
		if(LoopHandler.gameInPause)
			return;

		float deltaTime = Time.deltaTime;
		// Caps the frame step at 0.0625 s, so a long frame moves the timer and the animation at
		// most one sixteenth of a second.
		if(deltaTime < 0.0625f) {
		}
		else {
			deltaTime = 0.0625f;
		}
		
		if(currentHitsCombo >= 1) {
			comboTimer += deltaTime;
			
			// The text is rebuilt only when the hit count has changed since the last frame.
			if(currentHitsCombo != lastHitsCombo) {
				textCombo.text = "x" + currentHitsCombo;
				lastHitsCombo = currentHitsCombo;
			}

			// if combo not succeded now, reset all states
			if(comboTimer > HIT_MIN_TIME) {
				// A lone hit is not a combo, so it does not add to comboCount or maxHitsCount.
				if(currentHitsCombo > 1) {
					comboCount++;

					if(currentHitsCombo > maxHitsCount)
						maxHitsCount = currentHitsCombo;
				}

				comboTimer = 0;
				currentHitsCombo = lastHitsCombo = 0;
				textComboState = FADE;
			}
		}

		if(showComboStat) {
			if(textComboState == SCALE_DOWN) {
				// The scale drops by 1 per second, so going from 1.6 back to 1.0 takes about 0.6
				// s. If a step lands below 1.0, the next frame clamps it to exactly 1.0, and the
				// equality check below can then set IDLE.
				tmpVector.x = tmpVector.y = deltaTime;
			
				Vector3 comboScale = textComboTransform.localScale;
				if(comboScale.x > START_X_SCALE)
					comboScale.x = comboScale.x - tmpVector.x;
				else
					comboScale.x = START_X_SCALE;
				
				if(comboScale.y > START_Y_SCALE)
					comboScale.y = comboScale.y - tmpVector.y;
				else
					comboScale.y = START_Y_SCALE;
				textComboTransform.localScale = comboScale;
				
				if(textComboTransform.localScale.x == START_X_SCALE)
					if(textComboTransform.localScale.y == START_Y_SCALE)
						textComboState = IDLE;
			}
			else if(textComboState == FADE) {
				// Shrinks at twice the scale-down rate, so going from 1.0 to 0 takes about 0.5 s.
				// As above, the value is clamped to exactly 0 on the frame after it crosses, and
				// only then is the text hidden and the state reset.
				tmpVector.x = tmpVector.y = deltaTime * 2;
			
				Vector3 comboScale = textComboTransform.localScale;
				if(comboScale.x > 0)
					comboScale.x = comboScale.x - tmpVector.x;
				else 
					comboScale.x = 0;
				
				if(comboScale.y > 0)
					comboScale.y = comboScale.y - tmpVector.y;
				else
					comboScale.y = 0;
				textComboTransform.localScale = comboScale;
				
				if(textComboTransform.localScale.x == 0)
					if(textComboTransform.localScale.y == 0) {
						textComboState = IDLE;
						showComboStat = false;
						tmpVector.x = tmpVector.y = 0;
						textComboTransform.gameObject.active = false;
					}
			}
		}
	}

	public void Clear() {
		this.enabled = false;
		textComboTransform.gameObject.active = false;
	}

	/// <summary>
	/// For example, a 10-point hit that is the 12th of a combo falls in the "&gt;= 10" tier and
	/// adds 30. Scores added without a combo are never multiplied, and a negative score can lower
	/// the total, which stays floored at 0.
	/// </summary>
	public static void ComputeScore(int score, bool generateCombo) {
		int comboScore;

		if(generateCombo) {
			comboTimer = 0;
			currentHitsCombo++;
			comboScore = score;
			
			if(currentHitsCombo >= 500)
				comboScore = score*10;
			else if(currentHitsCombo >= 300)
				comboScore = score*9;
			else if(currentHitsCombo >= 150)
				comboScore = score*8;
			else if(currentHitsCombo >= 100)
				comboScore = score*7;
			else if(currentHitsCombo >= 75)
				comboScore = score*6;
			else if(currentHitsCombo >= 50)
				comboScore = score*5;
			else if(currentHitsCombo >= 25)
				comboScore = score*4;
			else if(currentHitsCombo >= 10)
				comboScore = score*3;
			else if(currentHitsCombo >= 5)
				comboScore = score*2;
				
			lastScore = currentScore;
			currentScore = currentScore + comboScore;

			// The pop and the SCALE_DOWN state are set even when the text is hidden, so the text
			// starts from the popped scale once it is shown.
			Vector3 comboScale = textComboTransform.localScale;
			comboScale.x = END_X_SCALE;
			comboScale.y = END_Y_SCALE;
			textComboTransform.localScale = comboScale;
			
			textComboState = SCALE_DOWN;

			// update combos stats only while on play
			if(LoopHandler.loopMainState == LoopHandler.INGAME_STATE && 
				LoopHandler.loopSubState == LoopHandler.UPDATE_STATE &&
				PlayerHandler.playerState == PlayerHandler.LIVE) {

				showComboStat = true;
				textComboTransform.gameObject.active = true;
			}
		}
		else {
			currentScore = currentScore + score;
		}

		if(currentScore < 0)
			currentScore = 0;
	}

	/// <summary>
	/// Records a combo that is still running, with the same rules as the timeout in Update.
	/// </summary>
	public static void FlushCombosStat() {
		if(currentHitsCombo > 1) {
			comboCount++;

			if(currentHitsCombo > maxHitsCount)
				maxHitsCount = currentHitsCombo;
		}
	}
}
