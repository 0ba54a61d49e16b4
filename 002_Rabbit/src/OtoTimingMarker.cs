/*
 * Non-performing marker whose head and tail distances are always 0, and which disappears once time
 * passes its visible span.
 */
using UnityEngine;

public class OtoTimingMarker : OtoNonPerformingMarker
{
    //【プロパティ】
    public string AnimationNameShrink;
    /// <summary>
    /// Not serialized, so it is not saved with the object and starts at 0.
    /// </summary>
    [System.NonSerialized]
    public int AnimShrink;

    //【メソッド】
    public override void Initialize(int linenumber, OtoTimeline timeline, int from, int to, OtoTempo tempo)
    {
        //親の初期化処理
        base.Initialize(linenumber, timeline, from, to, tempo);

        // Set after the base initialisation, so it replaces whatever the base assigned to this
        // field.
        _lastTimelineVertIndex = 1;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    public override float HeadDistance(int time)
    {
        return 0;
    }

    public override float TailDistance(int time)
    {
        return 0;
    }

    public override void UpdateAppearance(int time)
    {
        base.UpdateAppearance(time);

        if (time > this.VisibleSpan.To)
        {
            this.DispApearMarker();
        }

    }
}
