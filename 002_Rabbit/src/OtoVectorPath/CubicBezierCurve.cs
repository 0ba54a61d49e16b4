/*
 * Cubic Bézier curve built from two endpoints and two control points, which LinearizableCurve
 * flattens into line segments by sampling _Interpolate. Move, Scale and Reverse also apply to the
 * control points, so the whole shape is transformed.
 */
using OtoUtil;
using UnityEngine;

namespace OtoVectorPath
{
    public class CubicBezierCurve : LinearizableCurve
    {
        protected Vector2 _p0;
        protected Vector2 _p1;
        protected Vector2 _p2;
        protected Vector2 _p3;

        public CubicBezierCurve(Vector2 start, Vector2 end, Vector2 control0, Vector2 control1)
            : base(start, end)
        {
            // Only the control points are assigned here; the endpoints go to the base constructor.
            _p1 = control0;
            _p2 = control1;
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
                return _p3;
            }
            protected set
            {
                _p3 = value;
            }
        }

        public override void Move(Vector2 offset)
        {
            base.Move(offset);
            _p1 += offset;
            _p2 += offset;
        }

        public override void Scale(Vector2 scale)
        {
            base.Scale(scale);
            _p1 = Vector2.Scale(_p1, scale);
            _p2 = Vector2.Scale(_p2, scale);
        }

        public override void Reverse()
        {
            base.Reverse();

            // Swapping the control points keeps the shape when the curve is traced from the other
            // end.
            var t = _p1;
            _p1 = _p2;
            _p2 = t;
        }

        protected override Vector2 _Interpolate(float advance)
        {
            var f = advance;
            var f2 = f * f;
            var f3 = f * f * f;

            var r = 1.0f - f;
            var r2 = r * r;
            var r3 = r * r * r;

            // Bernstein form; at advance 0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
            var result = (r3 * _p0) + (3.0f * f * r2 * _p1) + (3.0f * r * f2 * _p2) + (f3 * _p3);
            return result;
        }

        #endregion
    }
}
