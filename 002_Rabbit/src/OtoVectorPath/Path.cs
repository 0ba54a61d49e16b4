/*
 * Composite curve made of a list of sub-curves joined end to start. Geometry operations are
 * forwarded to every sub-curve, and Start and End come from the first and last ones. Vertices are
 * enumerated with each shared joint listed once. Linearize uses this to flatten the linearized
 * sub-curves into a single SegmentedLine.
 */
using System.Collections.Generic;
using System.Linq;
using OtoUtil;
using UnityEngine;

namespace OtoVectorPath
{
    public class Path : Curve
    {
        protected List<Curve> _curves;

        public Path(int capacity = 0)
        {
            if (capacity == 0)
            {
                _curves = new List<Curve>();
            }
            else
            {
                _curves = new List<Curve>(capacity);
            }
        }

        #region Curve implementation.

        public override Vector2 Start
        {
            get
            {
                // First and Last throw on an empty path; the Start and End setters here ignore
                // assignments.
                return _curves.First().Start;
            }
            protected set
            {
            }
        }

        public override Vector2 End
        {
            get
            {
                return _curves.Last().End;
            }
            protected set
            {
            }
        }

        public override float Length
        {
            get
            {
                return _curves.SumF(curve => curve.Length);
            }
        }

        public override void Move(Vector2 offset)
        {
            foreach (var curve in _curves)
            {
                curve.Move(offset);
            }
        }

        public override void Scale(Vector2 scale)
        {
            foreach (var curve in _curves)
            {
                curve.Scale(scale);
            }
        }

        public override void Reverse()
        {
            foreach (var curve in _curves)
            {
                curve.Reverse();
            }

            // Each sub-curve is reversed, then the list order, so the path runs backwards end to
            // end.
            _curves.Reverse();
        }

        public override Curve Linearize(float angularTolerance, float maxSegmentLength)
        {
            var result = new Path();

            foreach (var curve in SubCurves)
            {
                result.Add(curve.Linearize(angularTolerance, maxSegmentLength));
            }

            return new SegmentedLine(result.Vertices);
        }

        public override int SubCurveCount
        {
            get
            {
                return _curves.Count;
            }
        }

        public override IEnumerator<Curve> GetSubCurveEnumerator()
        {
            // The read-only wrapper keeps callers from changing the list through the enumerator.
            return _curves.AsReadOnly().GetEnumerator();
        }

        public override int VertexCount
        {
            get
            {
                var numStartPoint = _curves.Count == 0 ? 0 : 1;
                var numSharedStartPoint = 1;

                // Each sub-curve's first vertex is taken to equal the previous one's last; two
                // sub-curves of 3 vertices each give 1 + 2 + 2 = 5.
                return numStartPoint + _curves.SumI(curve => curve.VertexCount - numSharedStartPoint);
            }
        }

        public override IEnumerator<Vector2> GetVertexEnumerator()
        {
            if (_curves.Count == 0)
            {
                yield break;
            }

            yield return Start;

            foreach (var curve in _curves)
            {
                // Skipping each sub-curve's first vertex avoids repeating the joint; the first
                // sub-curve's start comes from Start above.
                foreach (var vertex in curve.Vertices.Skip(1))
                {
                    yield return vertex;
                }
            }
        }

        public virtual Path Add(Curve curve)
        {
            // No continuity check is made; returning this allows chained Add calls.
            _curves.Add(curve);
            return this;
        }

        #endregion
    }
}
