/*
 * Straight segment between two points, with exact length and plain linear interpolation; advance
 * 0.25 from (0,0) to (4,0) gives (1,0).
 */
using UnityEngine;

namespace OtoVectorPath
{
    public class LineSegment : Curve
    {
        protected Vector2 _start;
        protected Vector2 _end;

        public LineSegment(Vector2 start, Vector2 end)
            : base(start, end)
        {
        }

        #region Curve implementation.

        public override Vector2 Start
        {
            get
            {
                return _start;
            }
            protected set
            {
                _start = value;
            }
        }

        public override Vector2 End
        {
            get
            {
                return _end;
            }
            protected set
            {
                _end = value;
            }
        }

        public override float Length
        {
            get
            {
                return Vector2.Distance(Start, End);
            }
        }

        protected override Vector2 _Interpolate(float advance)
        {
            // Vector2.Lerp clamps advance to 0..1, so values outside give the endpoints.
            return Vector2.Lerp(Start, End, advance);
        }

        #endregion
    }
}
