/*
 * Shared helpers: exception throwers, summing extensions over mapped sequences, read-only
 * collection bases, int, float and double ranges, and Unity object and color extensions.
 * OtoReadOnlyCollection builds ICollection<T> from just Count and GetEnumerator, so subclasses can
 * expose computed views; its mutating members throw NotSupportedException. The ranges share one
 * shape: inclusive bounds, clamping, linear interpolation and a ratio that gives 0 for zero-width
 * ranges.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OtoUtil {
	public class OtoException {
		public static void ThrowNotSupported() {
			throw new NotSupportedException();
		}
		public static void ThrowInvalidOperation() {
			throw new InvalidOperationException();
		}
		public static void ThrowArgumentOutOfRange() {
			throw new ArgumentOutOfRangeException();
		}
	}
	public static class OtoIEnumerableTExtensions {
		/// <summary>
		/// Adds the mapped values in enumeration order; an empty sequence gives 0.
		/// </summary>
		public static float SumF<T>(this IEnumerable<T> enumerable, Func<T,float> mapper) {
			float ret = 0;
			foreach (var v in enumerable) {
				ret += mapper.Invoke(v);
			}
			return ret;
		}
		/// <summary>
		/// In an unchecked context an int total past int.MaxValue wraps around.
		/// </summary>
		public static int SumI<T>(this IEnumerable<T> enumerable, Func<T,int> mapper) {
			int ret = 0;
			foreach (var v in enumerable) {
				ret += mapper.Invoke(v);
			}
			return ret;
		}
	}
	/// <summary>
	/// Contains and CopyTo both walk the subclass enumerator, so each costs a full pass.
	/// </summary>
	public abstract class OtoReadOnlyCollection<T> : ICollection<T>
	{
		public bool IsReadOnly {
			get { return true; }
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			return GetEnumerator (); // It returns custum IEnumerator
		}
		
		public abstract int Count { get; }
		public abstract System.Collections.Generic.IEnumerator<T> GetEnumerator ();
		
		public bool Contains (T item)
		{
			foreach (var v in this) {
				if (v.Equals (item))
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Writes consecutively from arrayIndex. If the array is too short, indexing throws after
		/// the earlier elements are already written.
		/// </summary>
		public void CopyTo (T[] array, int arrayIndex)
		{
			foreach (var v in this) {
				array [arrayIndex++] = v;
			}
		}
		
		public void Add (T item)
		{
			NotSupportedSinceReadOnly ();
		}
		public void Clear ()
		{
			NotSupportedSinceReadOnly ();
		}
		/// <summary>
		/// The return is not reached because the helper throws.
		/// </summary>
		public bool Remove (T item)
		{
			NotSupportedSinceReadOnly ();
			return false;
		}
		protected static void NotSupportedSinceReadOnly ()
		{
			OtoException.ThrowNotSupported ();
		}
	}
	public class OtoEmptyCollection<T> : OtoReadOnlyCollection<T>
	{
		public override int Count {
			get { return 0; }
		}
		
		public override System.Collections.Generic.IEnumerator<T> GetEnumerator ()
		{
			yield break;
		}
	}

	/// <summary>
	/// Keeps the given list reference and skips null entries, so later list changes show up.
	/// Example: [a, null, b] gives Count 2 and enumerates a then b.
	/// </summary>
	public class OtoFilledItems<T> : OtoReadOnlyCollection<T>
	{
		protected IList<T> _list; 
		
		public OtoFilledItems (IList<T> list)
		{
			this._list = list;
		}
		
		public override int Count {
			get {
				// Recounted on each access by scanning the whole list.
				int c = 0;
				for (int i = 0; i < _list.Count; i++) {
					var value = _list [i];
					if (value != null) {
						c++;
					}
				}
				return c;
			}
		}
		
		public override IEnumerator<T> GetEnumerator ()
		{
			for (int i = 0; i < _list.Count; i++) {
				var value = _list [i];
				if (value != null) {
					yield return value;
					
				}
			}
		}
	}

    /// <summary>
    /// Both bounds are inclusive in Covers and Clamp; the fields are public and can change after
    /// construction.
    /// </summary>
    public struct RangeI
    {
        public int Min, Max;
        public RangeI(int min, int max)
        {
            this.Min = min;
            this.Max = max;
        }
        public bool IsValid
        {
            get { return Min <= Max; }
        }
        public int Extent
        {
            get { return Max - Min; }
        }
        public bool Covers(int value)
        {
            return (value >= Min) && (value <= Max);
        }
        /// <summary>
        /// Checking Min first and then Max means that, on an invalid range (Min &gt; Max), every
        /// value ends at Max.
        /// </summary>
        public int Clamp(int value)
        {
            if (value < Min)
            {
                value = Min;
            }
            if (value > Max)
            {
                value = Max;
            }
            return value;
        }
        /// <summary>
        /// Truncates toward zero. Example: Min 10, Max 20, amount 0.35 gives 10 + (int)3.5 = 13.
        /// Amounts outside 0 to 1 extrapolate past the bounds.
        /// </summary>
        public int Lerp(float amount)
        {
            return Min + (int)((double)Extent * amount);
        }
        public float Ratio(int val)
        {
            // A zero-width range gives ratio 0 for every value instead of dividing by zero.
            // It is worked out on each call, as Min and Max can change after construction.
            var invExtent = (Extent != 0) ? 1.0 / Extent : 0;
            // Example: Min 10, Max 20, val 15 gives 5 * 0.1 = 0.5; values outside the range give
            // ratios below 0 or above 1.
            return (float)((val - Min) * invExtent);
        }
        public override string ToString()
        {
            return "{Min = " + Min + ", Max = " + Max + " }";
        }

    }
    public struct RangeF
    {
        public float Min, Max;
        public RangeF(float min, float max)
        {
            this.Min = min;
            this.Max = max;
        }
        /// <summary>
        /// Any NaN bound makes the range invalid, because NaN comparisons are false.
        /// </summary>
        public bool IsValid
        {
            get { return !float.IsNaN(Min) && !float.IsNaN(Max) && Min <= Max; }
        }
        public float Extent
        {
            get { return Max - Min; }
        }
        public bool Covers(float value)
        {
            return (value >= Min) && (value <= Max);
        }
        public float Clamp(float value)
        {
            if (value < Min)
            {
                value = Min;
            }
            if (value > Max)
            {
                value = Max;
            }
            return value;
        }
        public float Lerp(float amount)
        {
            return Min + (float)(Extent * amount);
        }
        public float Ratio(float val)
        {
            // A zero Extent yields ratio 0, the same rule as RangeI.
            var invExtent = (Extent != 0) ? 1f / Extent : 0;
			return (val - Min) * invExtent;
		}
		public override string ToString() {
			return "{Min = "+Min+", Max = "+Max+" }";
		}
    }
    /// <summary>
    /// Unlike RangeI and RangeF, the bounds have private setters, so they are fixed after
    /// construction.
    /// </summary>
    public struct RangeD
    {
        public double Min { get; private set; }
        public double Max { get; private set; }

        /// <summary>
        /// Chaining to this() initialises the auto-property backing fields so the struct
        /// constructor may assign through the properties.
        /// </summary>
        public RangeD(double min, double max) : this()
        {
            this.Min = min;
            this.Max = max;
        }
        public bool IsValid
        {
            get { return !double.IsNaN(Min) && !double.IsNaN(Max) && Min <= Max; }
        }
        public double Extent
        {
            get { return Max - Min; }
        }
        public bool Covers(double value)
        {
            return (value >= Min) && (value <= Max);
        }
        public double Clamp(double value)
        {
            if (value < Min)
            {
                value = Min;
            }
            if (value > Max)
            {
                value = Max;
            }
            return value;
        }
        public double Lerp(double amount)
        {
            return Min + (double)(Extent * amount);
        }
        public double Ratio(double val)
        {
            var invExtent = (Extent != 0) ? 1.0 / Extent : 0;
            return (val - Min) * invExtent;
        }
        public override string ToString()
        {
            return "{Min = " + Min + ", Max = " + Max + " }";
        }
    }

    public static class OtoUnityObjectExtensions
    {
        /// <summary>
        /// Instantiate returns UnityEngine.Object, so the result is cast back to the caller's type.
        /// </summary>
        public static T CloneAs<T>(this T self) where T : UnityEngine.Object
        {
            return (T)GameObject.Instantiate(self);
        }
    }

    public static class OtoUnityColorExtensions
    {
        /// <summary>
        /// The three-argument Color constructor sets alpha to 1 and keeps the RGB values.
        /// </summary>
        public static Color AsOpaque(this Color c)
        {
            return new Color(c.r, c.g, c.b);
        }
    }
}
