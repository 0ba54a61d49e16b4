/*
 * Markers whose travel time is the full length of their visible span.
 */
using UnityEngine;

public abstract class OtoNonPerformingMarker : OtoMarker2 {
	public    override int OnlineDuration{get {return (int)VisibleSpan.Duration;}}
}
