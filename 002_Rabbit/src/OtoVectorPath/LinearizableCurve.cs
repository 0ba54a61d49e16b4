/*
 * Base for curves that can be turned into polylines by recursive bisection. Linearize starts from
 * the parameter range 0 to 1. _ApproximatedCurve samples the midpoint with the subclass's
 * _Interpolate and accepts two straight segments when _LooksLikeCurve finds the three points flat
 * enough. Otherwise it recurses on each half and joins the results in a Path.
 */
using UnityEngine;

namespace OtoVectorPath
{
    public abstract class LinearizableCurve : Curve
    {
        public LinearizableCurve()
            : base()
        {
        }

        public LinearizableCurve(Vector2 start, Vector2 end)
            : base(start, end)
        {
        }

        protected virtual bool _LooksLikeCurve(float angularTolerance,
            float maxSegmentLength, Vector2 p0, Vector2 p1, Vector2 p2)
        {
            var v01 = p1 - p0;
            var v12 = p2 - p1;
            // This is the distance between the two step vectors, the change from one step to the
            // next, not a segment length; (0,0),(1,0),(2,0.1) gives 0.1 and an angle of about 5.7
            // degrees.
            var v02 = Vector2.Distance(v01, v12);

            if (v02 > maxSegmentLength)
            {
                return false;
            }
            else
            {
                var angle = Vector2.Angle(v01, v12);
                // Vector2.Angle is in degrees, so angularTolerance is too.
                return angle <= angularTolerance;
            }
        }

        protected virtual Curve _ApproximatedCurve(
            float angularTolerance, float maxSegmentLength,
            float advance0, float advance1,
            Vector2 p0, Vector2 p1)
        {
            var fHalf = (advance0 + advance1) / 2.0f;
            var p2 = _Interpolate(fHalf);

            // Given three points.
            //
            if (_LooksLikeCurve(angularTolerance, maxSegmentLength,
                    p0, p2, p1))
            {
                // Two short line segments will do.
                //
                return (new SegmentedLine()).Add(p0).Add(p2).Add(p1);
            }

            // Not good, lets use what works.
            //

            var c1 = _ApproximatedCurve(angularTolerance, maxSegmentLength,
                advance0, fHalf, p0, p2);

            var c2 = _ApproximatedCurve(angularTolerance, maxSegmentLength,
                fHalf, advance1, p2, p1);

            return (new Path()).Add(c1).Add(c2);
        }

        #region Curve implementation.

        public override float Length
        {
            get
            {
                // Chord length, not arc length: a curve from (0,0) to (3,4) reports 5 whatever its
                // control points.
                return Vector2.Distance(Start, End);
            }
        }

        public override Curve Linearize(float angularTolerance, float maxSegmentLength)
        {
            return _ApproximatedCurve(angularTolerance, maxSegmentLength,
                0.0f, 1.0f, Start, End);
        }

        #endregion
    }
}
