/*
 * Animates a bomb blast: three explosion sprites that start 0.2 s apart, plus one shockwave, each
 * grown in scale and faded through the material's _TintColor. Each sprite runs its own small state
 * machine, from growing to shrinking and fading to vanished. When all three have vanished the
 * parent object is destroyed, whatever state the shockwave is in.
 */
using UnityEngine;

[System.Serializable]
public class BombEffect : MonoBehaviour
{
	/// <summary>
	/// Per-sprite states: NONE waits for its start time, SCALE_UP grows, SCALE_DW shrinks and
	/// fades, and VANISHED is final.
	/// </summary>
	public static int NONE = -1;
	public static int SCALE_UP = 0;
	public static int SCALE_DW = 1;
	public static int VANISHED = 2;
	private int exp01State;
	private int exp02State;
	private int exp03State;
	/// <summary>
	/// Seconds since the effect began; it does not advance while the game is paused.
	/// </summary>
	private float expTimer;
	public Transform shockWaveTransform;
	public Renderer shockWaveRenderer;
	public Transform exp01Transform;
	public Transform exp02Transform;
	public Transform exp03Transform;
	public Renderer exp01Renderer;
	public Renderer exp02Renderer;
	public Renderer exp03Renderer;
	public Color tintColor01;
	public Color tintColor02;
	public Color tintColor03;
	public Color tintColor04;

	/// <summary>
	/// The first sprite starts growing immediately and the other two wait. Three tints start opaque
	/// white; the shockwave starts opaque red.
	/// </summary>
	public BombEffect() : base()
	{
		exp01State = BombEffect.SCALE_UP;
		exp02State = BombEffect.NONE;
		exp03State = BombEffect.NONE;
		tintColor01 = new Color(1f, 1f, 1f, 1f);
		tintColor02 = new Color(1f, 1f, 1f, 1f);
		tintColor03 = new Color(1f, 1f, 1f, 1f);
		tintColor04 = new Color(1f, 0, 0, 1f);
	}

	public virtual void Update()
	{
		// The whole blast freezes during a pause, including the stagger timer and the destroy
		// check.
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		// Caps a frame's step at 1/16 s, as in the other per-frame updates.
		if (deltaTime >= 0.0625f)
		{
			deltaTime = 0.0625f;
		}
		this.expTimer = this.expTimer + deltaTime;
		// The else-if starts at most one sprite per frame. After a long stall, the third sprite
		// starts one frame after the second.
		if (this.expTimer >= 0.2f && this.exp02State == BombEffect.NONE)
		{
			this.exp02State = BombEffect.SCALE_UP;
		}
		else if (this.expTimer >= 0.4f && this.exp03State == BombEffect.NONE)
		{
			this.exp03State = BombEffect.SCALE_UP;
		}
		if (this.exp01State == BombEffect.SCALE_UP)
		{
			// Grows 12 units per second until x reaches 12. Only x and y change, so the sprite
			// stays flat.
			this.exp01Transform.localScale = this.exp01Transform.localScale + new Vector3(deltaTime * 12, deltaTime * 12, 0);
			if (this.exp01Transform.localScale.x >= 12f)
			{
				this.exp01State = BombEffect.SCALE_DW;
			}
		}
		else if (this.exp01State == BombEffect.SCALE_DW)
		{
			// Shrinks 14 units per second while alpha falls 2 per second. Starting at alpha 1, a
			// sprite fades out in 0.5 s, losing about 7 units of scale.
			this.exp01Transform.localScale = this.exp01Transform.localScale - new Vector3(deltaTime * 14, deltaTime * 14, 0);
			this.tintColor01.a = this.tintColor01.a - deltaTime * 2;
			this.exp01Renderer.material.SetColor("_TintColor", this.tintColor01);
			if (this.tintColor01.a <= 0)
			{
				this.exp01State = BombEffect.VANISHED;
			}
		}
		if (this.exp02State == BombEffect.SCALE_UP)
		{
			this.exp02Transform.localScale = this.exp02Transform.localScale + new Vector3(deltaTime * 12, deltaTime * 12, 0);
			if (this.exp02Transform.localScale.x >= 12f)
			{
				this.exp02State = BombEffect.SCALE_DW;
			}
		}
		else if (this.exp02State == BombEffect.SCALE_DW)
		{
			this.exp02Transform.localScale = this.exp02Transform.localScale - new Vector3(deltaTime * 14, deltaTime * 14, 0);
			this.tintColor02.a = this.tintColor02.a - deltaTime * 2;
			this.exp02Renderer.material.SetColor("_TintColor", this.tintColor02);
			if (this.tintColor02.a <= 0)
			{
				this.exp02State = BombEffect.VANISHED;
			}
		}
		if (this.exp03State == BombEffect.SCALE_UP)
		{
			this.exp03Transform.localScale = this.exp03Transform.localScale + new Vector3(deltaTime * 12, deltaTime * 12, 0);
			if (this.exp03Transform.localScale.x >= 12f)
			{
				this.exp03State = BombEffect.SCALE_DW;
			}
		}
		else if (this.exp03State == BombEffect.SCALE_DW)
		{
			this.exp03Transform.localScale = this.exp03Transform.localScale - new Vector3(deltaTime * 14, deltaTime * 14, 0);
			this.tintColor03.a = this.tintColor03.a - deltaTime * 2;
			this.exp03Renderer.material.SetColor("_TintColor", this.tintColor03);
			if (this.tintColor03.a <= 0)
			{
				this.exp03State = BombEffect.VANISHED;
			}
		}
		// The shockwave grows 30 units per second and stops once x reaches 23.
		if (this.shockWaveTransform.localScale.x < 23f)
		{
			this.shockWaveTransform.localScale = this.shockWaveTransform.localScale + new Vector3(deltaTime * 30, deltaTime * 30, 0);
		}
		// Red alpha falls 0.85 per second, so it fades out in about 1.18 s. Leftover negative
		// alpha stops further updates.
		if (this.tintColor04.a > 0)
		{
			this.tintColor04.a = this.tintColor04.a - deltaTime * 0.85f;
			this.shockWaveRenderer.material.SetColor("_TintColor", this.tintColor04);
		}
		// Destroying the parent removes the whole blast at once, so this component must sit on a
		// child of the blast root.
		if (this.exp01State == BombEffect.VANISHED && this.exp02State == BombEffect.VANISHED && this.exp03State == BombEffect.VANISHED)
		{
			Object.Destroy(this.transform.parent.gameObject);
		}
	}
}
