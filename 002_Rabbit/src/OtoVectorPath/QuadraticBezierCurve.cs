/*
 * Quadratic Bézier curve with one control point, flattened by LinearizableCurve through
 * _Interpolate; Move and Scale also apply to the control point.
 */
using UnityEngine;

namespace OtoVectorPath
{
    public class QuadraticBezierCurve : LinearizableCurve
    {
        protected Vector2 _p0;
        protected Vector2 _p1;
        protected Vector2 _p2;

        public QuadraticBezierCurve(Vector2 start, Vector2 end, Vector2 control0)
            : base(start, end)
        {
            // Only the control point is assigned here; the endpoints go to the base constructor.
            _p1 = control0;
        }

        #region Curve implementation.

        public override Vector2 Start
        {
            get
            {
                return _p0;
            }
            protected set
            {
                _p0 = value;
            }
        }

        public override Vector2 End
        {
            get
            {
                return _p2;
            }
            protected set
            {
                _p2 = value;
            }
        }

        public override void Move(Vector2 offset)
        {
            base.Move(offset);
            _p1 += offset;
        }

        public override void Scale(Vector2 scale)
        {
            base.Scale(scale);
            _p1 = Vector2.Scale(_p1, scale);
        }

        protected override Vector2 _Interpolate(float advance)
        {
            var f = advance;
            var f2 = f * f;

            var r = 1.0f - f;
            var r2 = r * r;

            // At advance 0.5 the weights are 0.25, 0.5 and 0.25, giving the point halfway between
            // the control point and the endpoints' midpoint.
            var result = (r2 * _p0) + (2.0f * f * r * _p1) + (f2 * _p2);
            return result;
        }

        #endregion
    }
}
