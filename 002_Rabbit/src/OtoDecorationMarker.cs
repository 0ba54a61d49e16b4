/*
 * A note-less marker whose head and tail distances are measured from the start and end of its
 * visible span.
 */
using UnityEngine;

public class OtoDecorationMarker : OtoNonPerformingMarker {

	public OtoDecorationMarker() : base() {
	}

	public override float HeadDistance(int time) {
		return OnlineDistance(VisibleSpan.From, time);
	}

	public override float TailDistance(int time) {
		return OnlineDistance(VisibleSpan.To, time);
	}
}
