/*
 * Marker whose judging callbacks are all empty, so it never reacts to hits or misses. It only
 * stretches a line item as the head approaches and disappears once time passes its visible span.
 */
using UnityEngine;

/// 乗ると盤面タッチを一切必要としない、自動加算マーカー
public class OtoTimingLineMarker : OtoNoteMarker
{
    public override void OnHeadStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        // 処理無し
    }

    public override void OnPerforming(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        // 判定無し
    }

    public override void OnTailStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false, bool isFinalMarker = false)
    {
    }

    public override void OnMissed(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        // 判定無し
    }
    public override void OnIgnored(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false)
    {
        // 判定無し
    }

    public Transform lineItem;

    public float maxScaleY = 5.0f;

    public override void UpdateAppearance(int time)
    {
        base.UpdateAppearance(time);

        if (lineItem != null)
        {
            var distance = HeadDistance(time);
            // The y scale grows as the head approaches: distance 0.9 gives 0 and 0.5 gives 4. It
            // is clamped to the range 0 to maxScaleY, so 0.4 and below give 5 by default.
            var yScale = (0.9f - distance) * 10;
            if (yScale < 0)
            {
                yScale = 0;
            }
            if (yScale > maxScaleY)
            {
                yScale = maxScaleY;
            }

            var newScale = lineItem.localScale;
            newScale.y = yScale;
            lineItem.localScale = newScale;
        }

        if (time > VisibleSpan.To)
        {
            this.DispApearMarker();
        }
    }
}
