/**
 * @file   OtoMorphingCurve.cs
 * @date   February 17, 2016
 * @brief  モーフィングカーブルのソースファイルです.
 */

using System.Collections.Generic;
using UnityEngine;

namespace OtoVectorPath
{

	/// <summary>
	/// Shape queries read _sampled, which is null until Sample runs. Move, Scale and Reverse change
	/// only the key frames, so they show in _sampled after the next Sample, or at once when
	/// _sampled is itself a key frame.
	/// </summary>
	public class OtoMorphingCurve : Curve
	{
		//------------------------------------------------
		// Public Functions
		//------------------------------------------------

		public OtoMorphingCurve(int numSegments)
		{
			_keyFrames   = new List<SegmentedLine>();
			_numSegments = numSegments;
		}

		public SegmentedLine Sampled
		{
			get
			{
				return _sampled;
			}
		}
		
		//------------------------------------------------
		// Inherritance
		//------------------------------------------------

		public override Vector2 Start
		{
			get
			{
				return _sampled.Start;
			}
			// The value is ignored, and Start follows _sampled.
			protected set
			{
			}
		}

		public override Vector2 End
		{
			get
			{
				return _sampled.End;
			}
			protected set
			{
			}
		}

		public override float Length
		{
			get
			{
				return _sampled.Length;
			}
		}

		public override void Move(Vector2 offset)
		{
			foreach (Curve curve in _keyFrames)
			{
				curve.Move(offset);
			}
		}

		public override void Scale(Vector2 scale)
		{
			foreach (Curve curve in _keyFrames)
			{
				curve.Scale(scale);
			}
		}

		public override void Reverse()
		{
			foreach (Curve curve in _keyFrames)
			{
				curve.Reverse();
			}
		}
		
		protected override Vector2 _Interpolate(float advance)
		{
			return _sampled.Interpolate(advance);
		}
		
		public override Curve Linearize(float angularTolerance, float maxSegmentLength)
		{
			// Both arguments are ignored and the sampled line is returned as it is.
			return _sampled;
		}

		public override int SubCurveCount
		{
			get
			{
				return _sampled.SubCurveCount;
			}
		}

		public override IEnumerator<Curve> GetSubCurveEnumerator()
		{
			return _sampled.GetSubCurveEnumerator();
		}

		public override int VertexCount
		{
			get
			{
				return _sampled.VertexCount;
			}
		}

		public override IEnumerator<Vector2> GetVertexEnumerator()
		{
			return _sampled.GetVertexEnumerator();
		}
		
		//----------------------------------------------------------
		// モーフィングカーブル用関数
		//----------------------------------------------------------

		//!< キーフレーム数
		public virtual int NumKeyFrames
		{
			get
			{
				return _keyFrames.Count;
			}
		}
		
		//! キーフレームを追加する.
		public virtual void AddKeyFrame(SegmentedLine curve)
		{
			_keyFrames.Add(curve);
		}

		//! フレームアドバンスでモーフィングカーブルをサンプルして，サンプル結果を _sampled に書く.
		public virtual void Sample(float frameAdvance)
		{
			float start = 0.0f;
			float end   = NumKeyFrames - 1;

			// Only the first three key frames are read, so at least three are needed; extra key
			// frames only widen end.
			SegmentedLine keyFrame0 = _keyFrames[0];
			SegmentedLine keyFrame1 = _keyFrames[1];
			SegmentedLine keyFrame2 = _keyFrames[2];
			
			/* 先頭キーフレームか？ */
			if (frameAdvance == start)
			{
				// Exact matches here and below hand back the key frame object itself, not a copy.
				_sampled = keyFrame0;
				return;
			}
			/* 最終キーフレームか？ */
			if (frameAdvance == end)
			{
				_sampled = keyFrame2;
				return;
			}

			/* キーフレーム間をサンプルするのに 2次ベジエカーブルを使用する */

			SegmentedLine ret       = new SegmentedLine(0);
			// keyframeT comes from RangeF over 0 to end and is the single Bézier parameter shared
			// by every vertex.
			var           keyframeT = new OtoUtil.RangeF(start, end).Ratio(frameAdvance);
			// The inclusive bound yields _numSegments + 1 vertices, and zero segments makes
			// segmentT 0/0, which is NaN.
			for (var n = 0; n <= (int)_numSegments; n++)
			{
				// Vertex n is sampled at n / _numSegments, so t = 1 is reached last. With 4
				// segments the samples are 0, 0.25, 0.5, 0.75 and 1.
				float    segmentT  = (n / (float)(_numSegments));
				
				Vector2 p1 = keyFrame0.Interpolate(segmentT);
				Vector2 p2 = keyFrame1.Interpolate(segmentT);
				Vector2 p3 = keyFrame2.Interpolate(segmentT);
				
				// Each vertex is a quadratic Bézier through the same segment position on the three
				// key frames, with the middle key frame's point passed last.
				Curve curve = new QuadraticBezierCurve(p1, p3, p2);
				Vector2 vertex = curve.Interpolate(keyframeT);

				ret.Add(vertex);
			}

			// _sampled is replaced with a new line on each call that reaches this point.
			_sampled = ret;
		}
		
		//------------------------------------------------
		// Private Variable
		//------------------------------------------------

		//!< サンプルされたセグメント
		protected SegmentedLine _sampled; 
		
		//!< キーフレームのリスト
		protected List<SegmentedLine> _keyFrames;
		
		//!< サンプルするセグメントの数
		protected int _numSegments;
	}
}
