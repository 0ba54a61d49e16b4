/*
 * Models a path segment from Start to End that can be moved, scaled, reversed, sampled by a 0 to 1
 * advance, and viewed as sub-curves, vertices or evenly stepped sample points. Interpolate clamps
 * the advance, then _Interpolate converts it to a distance along Length and samples the sub-curve
 * that covers that distance. The base class reports one sub-curve and two vertices; subclasses
 * change this through the virtual count and enumerator members. Each collection view is created on
 * access and reads the owner's members when used, so it reflects the curve's current shape.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

namespace OtoVectorPath
{
	using OtoUtil;
    /// <summary>
    /// 補間可能な直線
    /// 直線から変化点への変換時に線形化等を行うための情報を含む
    /// </summary>
    public abstract class Curve
    {
        /// <summary>
        /// Storage is left to subclasses; Move, Scale and Reverse all work through these protected
        /// setters.
        /// </summary>
        public abstract Vector2 Start { get; protected set; }
        public abstract Vector2 End { get; protected set; }
        public abstract float Length { get; }

        private readonly RangeF range0_1 = new RangeF(0, 1f);

        public Curve() { }

        public Curve(Vector2 start, Vector2 end)
        {
            Start = start;
            End = end;
        }
        public Vector2 Diff
        {
            get { return End - Start; }
        }

        public virtual void Move(Vector2 offset)
        {
            Start += offset;
            End += offset;
        }

        public virtual void Scale(Vector2 scale)
        {
            Start = Vector2.Scale(Start, scale);
            End = Vector2.Scale(End, scale);
        }
        public virtual void Reverse()
        {
            var temp = Start;
            Start = End;
            End = temp;
        }

        /// <summary>
        /// 進捗状態をもとに、現在地を補間する
        /// </summary>
        /// <param name="advance">補間率 0~1</param>
		public Vector2 Interpolate(float advance) 
		{
			// Example: an advance of 1.5 becomes 1 and -0.2 becomes 0.
			advance = range0_1.Clamp(advance);
			return _Interpolate(advance);
		}
		/// <summary>
		/// Example: sub-curves of length 2 and 3 with advance 0.6 give position 3. The first covers
		/// 0 to 2 and fails; the second covers 2 to 5, giving ratio (3 - 2) / 3 ≈ 0.333.
		/// Zero-length sub-curves are skipped. A position exactly on a joint goes to the earlier
		/// sub-curve, and Vector2.zero is returned if none covers it.
		/// </summary>
		protected virtual Vector2 _Interpolate(float advance) {
			var position = Length * advance;
			float length = 0;
			foreach (var curve in SubCurves) {
				float curveLength = curve.Length;
				if (curveLength > 0 && Covers(length + curveLength, length, position)) {
					// current Length.
					float ratio = (position - length) / curveLength;
					return curve.Interpolate(ratio);
				}
				length += curveLength;
			}
			return Vector2.zero;
		}
		/// <summary>
		/// The parameter order is Max then Min, and both bounds are inclusive.
		/// </summary>
		private bool Covers(float Max, float Min, float value)
		{
			return (value >= Min) && (value <= Max);
		}


        /// <summary>
        /// 曲線ではない直線だけで形成された図形に変換する
        /// </summary>
        public virtual Curve Linearize(float angularTolerance, float maxSegmentLength)
        {
            // MemberwiseClone makes a shallow copy, so a base curve is returned as an equal copy
            // with no subdivision.
            return (Curve)MemberwiseClone();
        }

        /// <summary>
        /// 単一の直線なら要素は1
        /// 複数の直線で形成された線なら、直線の数LineCount。。
        /// </summary>
        public ICollection<Curve> SubCurves
        {
            // A new view is built on every access; Count and enumeration defer to SubCurveCount
            // and GetSubCurveEnumerator.
            get { return new SubCurveCollection (this); }
        }
        protected class SubCurveCollection : OtoReadOnlyCollection<Curve>
		{
			private Curve _owner;
			public SubCurveCollection (Curve owner)
			{
				this._owner = owner;
			}
			public override int Count {
				get { return _owner.SubCurveCount; }
			}
			public override IEnumerator<Curve> GetEnumerator ()
			{
				return _owner.GetSubCurveEnumerator();
			}
		}
        public virtual int SubCurveCount
        { get { return 1; } }
        public virtual IEnumerator<Curve> GetSubCurveEnumerator()
        {
            yield return this;
        }

        public ICollection<Vector2> Vertices
        {
            get { return new VertexCollection(this); }
        }
		protected class VertexCollection : OtoReadOnlyCollection<Vector2>
		{
			private Curve _owner;
			public VertexCollection (Curve owner)
			{
				this._owner = owner;
			}
			public override int Count {
				get { return _owner.VertexCount; }
			}
			public override IEnumerator<Vector2> GetEnumerator ()
			{
				return _owner.GetVertexEnumerator();
			}
		}
        public virtual int VertexCount
        {
            get { return 2; }
        }
        public virtual IEnumerator<Vector2> GetVertexEnumerator()
        {
            // The base vertex order is Start then End, matching VertexCount 2.
            yield return Start;
            yield return End;
        }
		
		/// <summary>
		/// Returns a lazy view; the count and the points are computed each time it is queried.
		/// </summary>
		public ICollection<Vector2> InterpolatedCoords(float step, float from = 0f, float to = 1f) {
			return new InterpolatedCoordCollection(this, step, from, to);
		}
		protected class InterpolatedCoordCollection : OtoReadOnlyCollection<Vector2> 
		{
			private Curve _owner;
			private float _step;
			private float _from;
			private float _to;
			public InterpolatedCoordCollection(Curve owner,float step, float from,float to)  {
				this._owner = owner;
				this._step = step;
				this._from = from;
				this._to = to;
			}
			public override int Count {
				get { return _owner.InterpolatedCoordCount(_step, _from, _to); }
			}
			public override IEnumerator<Vector2> GetEnumerator ()
			{
				return _owner.GetInterpolatingEnumerator(_step, _from, _to);
			}
		}
		
		/// <summary>
		/// Step must be positive or the loop never ends. The step / 16 tolerance keeps the endpoint
		/// despite float drift. Example: step 0.25 from 0 to 1 gives a goal of 1.015625 and
		/// advances 0, 0.25, 0.5, 0.75 and 1, so the count is 5.
		/// </summary>
		public int InterpolatedCoordCount(float step, float from = 0f, float to = 1f) {
			float roundingErrorTolerance = step / 16f;
			float goal = to + roundingErrorTolerance;
			int count = 0;
			for (float advance = from; advance <= goal; advance += step) {
				count++;
			}
			return count;
		}
		/// <summary>
		/// Uses the same loop bounds as InterpolatedCoordCount so that the view's Count matches the
		/// enumerated points. An advance slightly past 1 from the tolerance is clamped back to 1 by
		/// Interpolate.
		/// </summary>
		public IEnumerator<Vector2> GetInterpolatingEnumerator(float step, float from = 0f, float to = 1f) {
			float roundingErrorTolerance = step / 16f;
			float goal = to + roundingErrorTolerance;
			for (float advance = from; advance <= goal; advance += step) {
				yield return Interpolate(advance);
			}
		}
    }
    

}
