/*
 * Polyline that can be walked by distance along its length. Without a cache, Length and
 * _Interpolate recompute segment lengths on every call. UpdateCache stores the cumulative length
 * at each vertex and the reciprocal segment lengths. After that, Length is a lookup and
 * Interpolate can start its search from the segment it found last time. Move, Scale, Reverse and
 * Add do not refresh the cache, so UpdateCache has to be called again after changing vertices.
 */
using System.Collections.Generic;
using OtoUtil;
using UnityEngine;

namespace OtoVectorPath
{
    public class SegmentedLine : Curve
    {
        protected List<Vector2> _vertices;
        /// <summary>
        /// _progress[i] is the path length from the first vertex to vertex i; index 0 is always 0.
        /// </summary>
        protected float[] _progress;
        /// <summary>
        /// _invSegmentLen[i] is 1 over the length of the segment ending at vertex i, or 0 for a
        /// zero-length segment; index 0 holds 0.
        /// </summary>
        protected float[] _invSegmentLen;
        protected float _invLength;

        /// <summary>
        /// These ranges are reused by Interpolate instead of being created on each call.
        /// </summary>
        private readonly RangeF range0_1 = new RangeF(0.0f, 1.0f);
        private RangeI indexRange = default(RangeI);
        private RangeF extent = default(RangeF);

        public SegmentedLine(int capacity = 0)
        {
            if (capacity == 0)
            {
                _vertices = new List<Vector2>();
            }
            else
            {
                _vertices = new List<Vector2>(capacity);
            }
        }

        public SegmentedLine(IEnumerable<Vector2> vertices)
        {
            _vertices = new List<Vector2>(vertices);
        }

        public SegmentedLine(Vector2 start, Vector2 end, int capacity = 0)
            : this(capacity)
        {
            // Start is set before End so that, on an empty list, they become the first and second
            // vertices.
            Start = start;
            End = end;
        }

        #region Curve implementation.

        public override Vector2 Start
        {
            get
            {
                if (_vertices.Count == 0)
                {
                    OtoException.ThrowInvalidOperation();
                }

                return _vertices[0];
            }
            protected set
            {
                if (_vertices.Count == 0)
                {
                    _vertices.Add(value);
                }
                else
                {
                    _vertices[0] = value;
                }
            }
        }

        public override Vector2 End
        {
            get
            {
                if (_vertices.Count == 0)
                {
                    OtoException.ThrowInvalidOperation();
                }

                return _vertices[_vertices.Count - 1];
            }
            protected set
            {
                // With fewer than two vertices End appends, so on an empty list it becomes vertex
                // 0 and Start reads the same point.
                if (_vertices.Count < 2)
                {
                    _vertices.Add(value);
                }
                else
                {
                    _vertices[_vertices.Count - 1] = value;
                }
            }
        }

        public override float Length
        {
            get
            {
                // If caching is on, it always knows the length.
                if (IsCached)
                {
                    return _progress[_progress.Length - 1];
                }
                else
                {
                    // Overriding base method with a new implementation,
                    // because this method is called at every Interpolate()
                    // when caching is off.
                    //
                    if (_vertices.Count < 2)
                    {
                        return 0.0f;
                    }
                    else
                    {
                        var length = 0.0f;
                        var lastVertex = Start;

                        foreach (var vert in _vertices.GetRange(1, _vertices.Count - 1))
                        {
                            length += Vector2.Distance(lastVertex, vert);
                            lastVertex = vert;
                        }
                        return length;
                    }
                }
            }
        }

        public float InvLength
        {
            get
            {
                // A zero-length line gives infinity here, from float division.
                return IsCached ? _invLength : 1.0f / Length;
            }
        }

        public override void Move(Vector2 offset)
        {
            for (var i = 0; i < _vertices.Count; i++)
            {
                var v = _vertices[i];
                v += offset;
                _vertices[i] = v;
            }
        }

        public override void Scale(Vector2 scale)
        {
            for (var i = 0; i < _vertices.Count; i++)
            {
                var v = _vertices[i];
                v = Vector2.Scale(v, scale);
                _vertices[i] = v;
            }
        }

        public override void Reverse()
        {
            _vertices.Reverse();
        }

        protected override Vector2 _Interpolate(float advance)
        {
            // Example for (0,0),(3,0),(3,4): length 7, so advance 0.5 needs 3.5; the first segment
            // covers 0 to 3 and fails, the second covers 3 to 7, and 0.5 / 4 = 0.125 along it
            // gives (3,0.5).
            var neededPathLen = Length * advance;
            var prevProgress = 0.0f;
            var lastVertex = Start;

            for (int vertIndex = 1; vertIndex < _vertices.Count; ++vertIndex)
            {
                var vert = _vertices[vertIndex];

                float segmentLen;
                RangeF extent;

                if (IsCached)
                {
                    var curProgress = _progress[vertIndex];
                    segmentLen = curProgress - prevProgress;
                    extent = new RangeF(prevProgress, curProgress);
                }
                else
                {
                    segmentLen = Vector2.Distance(lastVertex, vert);
                    extent = new RangeF(prevProgress, prevProgress + segmentLen);
                }

                if (extent.Covers(neededPathLen))
                {
                    var neededSegmentLen = neededPathLen - prevProgress;

                    float segmentAdvance;

                    if (IsCached)
                    {
                        var invSegmentLen = _invSegmentLen[vertIndex];
                        segmentAdvance = neededSegmentLen * invSegmentLen;
                    }
                    else
                    {
                        // A zero-length segment yields its first vertex instead of dividing by
                        // zero.
                        segmentAdvance = segmentLen == 0 ? 0.0f : neededSegmentLen / segmentLen;
                    }

                    return Vector2.Lerp(lastVertex, vert, segmentAdvance);
                }
                else
                {
                    prevProgress += segmentLen;
                    lastVertex = vert;
                }
            }

            // Reached when no segment covers the needed length, as on a single-vertex line, where
            // End is that vertex.
            return End;
        }

        public virtual Vector2 Interpolate(float advance, int initialVertIndex, out int lastVertIndex)
        {
            advance = range0_1.Clamp(advance);

            if (!IsCached)
            {
                // Uncached calls do a full walk and return 0 as the hint.
                lastVertIndex = 0;
                return _Interpolate(advance);
            }

            var vertMax = _progress.Length - 1;

            var firstProgress = 0.0f;
            if (initialVertIndex >= 0 && initialVertIndex < _progress.Length)
            {
                firstProgress = _progress[initialVertIndex];
            }

            var totalLength = _progress[vertMax];
            var neededPathLen = totalLength * advance;

            int step;
            // The search goes backwards when the target lies at or before the hinted vertex's
            // cumulative length, otherwise forwards, so a caller advancing steadily who passes
            // back lastVertIndex finds the segment in one or two steps.
            if (neededPathLen <= firstProgress)
            {
                step = -1;
            }
            else
            {
                step = 1;
            }

            var noMatchCount = 0;

            indexRange.Min = 1;
            indexRange.Max = vertMax;
            // Only indices 1 to vertMax are scanned, since each step reads the vertex before it; a
            // hint outside that range, such as 0, skips the scan and falls back to the full walk
            // below.
            for (var vertIndex = initialVertIndex; indexRange.Covers(vertIndex); vertIndex += step)
            {
                var curProgress = _progress[vertIndex];
                var prevProgress = _progress[vertIndex - 1];

                extent.Min = prevProgress;
                extent.Max = curProgress;

                if (extent.Covers(neededPathLen))
                {
                    var neededSegmentLen = neededPathLen - prevProgress;
                    var segInd = _invSegmentLen[vertIndex];
                    // Example with cache [0,3,7] for (0,0),(3,0),(3,4), hint 1 and advance 0.5:
                    // 3.5 is past 3 so the search moves forward, index 2 covers 3 to 7, and 0.5 ×
                    // 0.25 = 0.125 gives (3,0.5) with lastVertIndex 2.
                    var segmentAdvance = neededSegmentLen * segInd;

                    lastVertIndex = vertIndex;
                    return Vector2.Lerp(_vertices[vertIndex - 1], _vertices[vertIndex], segmentAdvance);
                }
                else
                {
                    noMatchCount += step;
                }
            }

            // No match in the scanned direction, so the full walk gives the answer and the last
            // index is returned as the next hint.
            lastVertIndex = vertMax;
            return _Interpolate(advance);
        }

        public bool IsCached
        {
            get
            {
                // Both arrays must exist, and only UpdateCache creates them.
                return _progress != null && _invSegmentLen != null;
            }
        }

        public void UpdateCache()
        {
            // Reading Start below needs at least one vertex.
            _progress = new float[_vertices.Count];
            _invSegmentLen = new float[_vertices.Count];

            var curLength = 0.0f;
            var lastVertex = Start;
            _progress[0] = curLength;
            _invSegmentLen[0] = 0.0f;

            for (int vertIndex = 1; vertIndex < _vertices.Count; ++vertIndex)
            {
                var vert = _vertices[vertIndex];
                var segLen = Vector2.Distance(lastVertex, vert);
                var vertLen = curLength + segLen;
                _progress[vertIndex] = vertLen;

                var invSegLen = segLen == 0.0f ? 0.0f : 1.0f / segLen;
                _invSegmentLen[vertIndex] = invSegLen;

                curLength = vertLen;
                lastVertex = _vertices[vertIndex];
            }

            // The arrays are assigned first, so Length reads the cached total here; a one-vertex
            // or zero-length line makes _invLength infinity. For (0,0),(3,0),(3,4) the cache is
            // [0,3,7], [0,1/3,0.25] and 1/7.
            _invLength = 1.0f / Length;
        }

        public override int VertexCount
        {
            get
            {
                return _vertices.Count;
            }
        }

        public override IEnumerator<Vector2> GetVertexEnumerator()
        {
            // Read-only wrapper: callers cannot change the list through the enumerator.
            return _vertices.AsReadOnly().GetEnumerator();
        }

        public SegmentedLine Add(Vector2 vertex)
        {
            // Returns this so vertices can be chained, as _ApproximatedCurve does.
            _vertices.Add(vertex);
            return this;
        }

        #endregion
    }
}
