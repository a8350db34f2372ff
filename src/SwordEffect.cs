using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SwordEffect : MonoBehaviour
{

    /// <summary>
    /// Full trail length, read from normalRenderer once in Awake and given to whichever renderer is
    /// active, since superRenderer's own time is overwritten.
    /// </summary>
    private float trailTime;
	
    public Transform slicerTransform;

    public TrailRenderer normalRenderer;

    public TrailRenderer superRenderer;

    private Transform objectTransform;

    public virtual void Awake()
    {
        objectTransform = transform;
        trailTime = normalRenderer.time;
    }

    public virtual void Update()
    {
        if (LoopHandler.gameInPause)
            return;
        float deltaTime = Time.deltaTime;
        // Caps the per-frame step at 0.0625 s, so a 0.2 s hitch shrinks the trail by only 0.0625
        // s, not by the whole trail at once.
        if (!(deltaTime < 0.0625f))
            deltaTime = 0.0625f;
        if (FingerHandler.slicerState == FingerHandler.SLICING)
        {
            objectTransform.position = slicerTransform.position;
            // Swaps trails when the damage mode changes mid-slice; the outgoing renderer's time
            // goes to 0 and the incoming one gets the full trailTime.
            if (PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG && superRenderer.enabled)
            {
                normalRenderer.enabled = true;
                normalRenderer.time = trailTime;
                superRenderer.enabled = false;
                superRenderer.time = 0;
                return;
            }
            if (PlayerHandler.swordDamage == PlayerHandler.SUPER_SWORD_DMG && normalRenderer.enabled)
            {
                normalRenderer.enabled = false;
                normalRenderer.time = 0;
                superRenderer.enabled = true;
                superRenderer.time = trailTime;
                return;
            }
            return;
        }
        // After a slice the active trail shortens by deltaTime each frame; with trailTime 0.3 at
        // about 0.0167 s per frame it reaches 0 in roughly 18 frames.
        if (FingerHandler.slicerState == FingerHandler.END_SLICE || FingerHandler.slicerState == FingerHandler.IDLE)
        {
            if (normalRenderer.enabled && !(normalRenderer.time <= 0))
            {
                normalRenderer.time = normalRenderer.time - deltaTime;
                return;
            }
            if (superRenderer.enabled && !(superRenderer.time <= 0))
            {
                superRenderer.time = superRenderer.time - deltaTime;
                return;
            }
            // Disabling the component stops Update until StartSliceEffect enables it again; the
            // trail is parked at the slicer and the renderer for the current damage mode is
            // switched off.
            enabled = false;
            objectTransform.position = slicerTransform.position;
            if (PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
            {
                normalRenderer.time = 0;
                normalRenderer.enabled = false;
                return;
            }
            else
            {
                superRenderer.time = 0;
                superRenderer.enabled = false;
                return;
            }
        }
    }

    public virtual IEnumerator StartSliceEffect()
    {
        if (FingerHandler.slicerState == FingerHandler.START_SLICE)
        {
            enabled = true;
            objectTransform.position = slicerTransform.position;
            // Both times are 0 while the object jumps to the slicer, so no trail is kept across
            // the jump; after one frame the active renderer gets trailTime back.
            normalRenderer.time = 0;
            superRenderer.time = 0;
            yield return null;
        	if(PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
        		normalRenderer.time = trailTime;
        	else
        		superRenderer.time = trailTime;
            if (PlayerHandler.swordDamage == PlayerHandler.SWORD_DMG)
            {
                normalRenderer.enabled = true;
                superRenderer.enabled = false;
                yield break;
            }
            normalRenderer.enabled = false;
            superRenderer.enabled = true;
        }
    }

    public virtual void Main()
    {
    }

    public SwordEffect()
    {
    }
}
