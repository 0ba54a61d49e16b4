/*
 * Serializable settings for one named animation: beat sync, time advance per beat, blend mode,
 * weight and layer, plus internal duration and state.
 */
using System;
using UnityEngine;

[Serializable]
public class OtoAnimationEntry
{
    protected internal OtoTimeSpan Duration;
    protected internal AnimationState State;

    public bool SyncWithBeat = false;
    public string AnimationName = string.Empty;
    public float TimeAdvancePerBeat = 1.0f;

    public AnimationBlendMode BlendMode;
    public float Weight = 1.0f;
    public int Layer = 0;
}
