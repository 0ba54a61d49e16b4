/*
 * Drives a marker's approach animation from its distance: scale, alpha and rotation targets follow
 * three curves evaluated at 1 - distance. Awake records base scales and rotations, so each frame
 * applies the curves relative to them instead of compounding. UpdateAnimation hides the object
 * once the marker is gone, done or past the animation time, and refreshes the optional line marker
 * at intervals.
 */
using UnityEngine;

public class OtoTargetMarkerAnimation : OtoBehavior
{
    public AnimationCurve scale;
    public AnimationCurve rotate;
    public AnimationCurve alpha;

    public Transform[] scaleTarget;
    private Vector3[] baseScales;
    public OtoAnimatedAlpha[] alphaTarget;
    public Transform[] rotateTarget;
    private Vector3[] baseRotations;

    public OtoLineMarker lineMarker;

    public Vector3 rotateAxis = Vector3.forward;



    float animationTime = 1f;

    float nowTime = 0f;
    float markerUpdateInterval = 0.01f;

    public OtoNoteMarker marker;

    public float distance;


    public void SetLineMarkerActive(bool isActie)
    {
        if (this.lineMarker != null)
        {
            this.lineMarker.gameObject.SetActive(isActie);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        baseRotations = new Vector3[rotateTarget.Length];
        for (var i = 0; i < baseRotations.Length; i++)
        {
            baseRotations[i] = rotateTarget[i].localEulerAngles;
        }

        baseScales = new Vector3[scaleTarget.Length];
        for (var i = 0; i < baseScales.Length; i++)
        {
            baseScales[i] = scaleTarget[i].localScale;
        }
    }

    public void UpdateAnimation(int time, float distance)
    {
        // Losing the marker also hides the line marker, whereas the time-out branch below leaves
        // it as it is.
        if (this.marker == null || this.marker.IsDone)
        {
            marker = null;
            gameObject.SetActive(false);
            SetLineMarkerActive(false);
            return;
        }

        // Distance 1 gives 0 and distance 0 gives 1; a distance of 0.25 is evaluated on the curves
        // at 0.75.
        var animationDelta = 1 - distance;

        // オーバーがかかるときは番号を表示
        if ((this.lineMarker != null) && this.lineMarker.gameObject.activeSelf)
        {
            var tmpTime = nowTime;
            nowTime += Time.deltaTime;

            if (nowTime >= markerUpdateInterval)
            {
                // Because nowTime is reset to 0, the frame right after an update never updates
                // again. Updates therefore happen at most every other frame, and only once 0.01 s
                // have built up.
                if (tmpTime > 0)
                {
                    this.lineMarker.UpdateLineMarker(animationDelta);
                    nowTime = 0f;
                }
            }
        }

        // With animationTime at 1, the animation ends and the object hides once distance drops
        // below 0.
        if (animationDelta > this.animationTime)
        {
            marker = null;
            gameObject.SetActive(false);
            return;
        }
        // Nothing is applied while distance is 1 or more.
        if (animationDelta > 0)
        {
            UpdateItem(animationDelta);
        }
    }

    private void UpdateItem(float time)
    {
        if (this.scaleTarget.Length > 0)
        {
            float scaleValue = scale.Evaluate(time);
            for (var i = 0; i < scaleTarget.Length; i++)
            {
                if (scaleTarget[i] != null)
                {
                    scaleTarget[i].localScale = baseScales[i] * scaleValue;
                }
            }
        }

        if (alphaTarget.Length > 0)
        {
            float alphaValue = alpha.Evaluate(time);
            for (var i = 0; i < alphaTarget.Length; i++)
            {
                if (alphaTarget[i] != null)
                {
                    alphaTarget[i].alpha = alphaValue;
                }
            }
        }

        if (rotateTarget.Length > 0)
        {
            for (var i = 0; i < rotateTarget.Length; i++)
            {
                if (rotateTarget[i] != null)
                {
                    // Resetting to the base angle first makes the rotation absolute, so time 0.5
                    // gives a half turn about rotateAxis.
                    rotateTarget[i].localEulerAngles = this.baseRotations[i];
                    rotateTarget[i].Rotate( rotateAxis , (time * 360) );
                }
            }
        }
    }


}
