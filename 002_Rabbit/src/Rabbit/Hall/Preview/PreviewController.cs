/*
 * Picks random spawn points for avatars inside a six-sided area of the hall preview.
 * GetAvatarAreaCorners builds that polygon in world space from the avatar area widget and the two
 * slanted ng widgets. GetRandomPosition samples points within the polygon's coordinate range until
 * InRange, a crossing-count point-in-polygon test, accepts one. When first is set, the polygon is
 * first pulled inward by a fixed margin in the parent's local space. The controller also exposes
 * its per-frame Update as an observable.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using System.Linq;


namespace Rabbit.Hall.Preview
{
    public class PreviewController : MonoBehaviour, IPreviewInput
    {
        [SerializeField] private UIWidget _avatarArea;
        [SerializeField] private UIWidget _ngAreaL;
        [SerializeField] private UIWidget _ngAreaR;
        
        private const float FirstPositionOffset = 50f;

        private Vector2[] GetAvatarAreaCorners(bool first)
        {
            // Builds the line through ngAreaL's corners 0 and 3 as y = a1·x + b1. Evaluating it at
            // the avatar area's corner-0 x gives the point where that slant meets the area's edge.
            var a1 = (_ngAreaL.worldCorners[3].y - _ngAreaL.worldCorners[0].y) / (_ngAreaL.worldCorners[3].x - _ngAreaL.worldCorners[0].x);
            var b1 = _ngAreaL.worldCorners[0].y - a1 * _ngAreaL.worldCorners[0].x;;
            var leftAvatarCorner = new Vector2(_avatarArea.worldCorners[0].x, (a1 * _avatarArea.worldCorners[0].x + b1));

            // Same construction for ngAreaR, evaluated at the avatar area's corner-3 x.
            var a2 = (_ngAreaR.worldCorners[3].y - _ngAreaR.worldCorners[0].y) / (_ngAreaR.worldCorners[3].x - _ngAreaR.worldCorners[0].x);
            var b2 = _ngAreaR.worldCorners[0].y - a2 * _ngAreaR.worldCorners[0].x;
            var rightAvatarCorner = new Vector2(_avatarArea.worldCorners[3].x, (a2 * _avatarArea.worldCorners[3].x + b2));

            // The vertices run in order around the outline: avatar corner 0, left slant point,
            // ngAreaL corner 3, ngAreaR corner 0, right slant point, avatar corner 3. InRange
            // pairs each vertex with its neighbour as an edge, so this order matters.
            var corners = new Vector2[6];
            corners[0] = _avatarArea.worldCorners[0];
            corners[1] = leftAvatarCorner;
            corners[2] = _ngAreaL.worldCorners[3];
            corners[3] = _ngAreaR.worldCorners[0];
            corners[4] = rightAvatarCorner;
            corners[5] = _avatarArea.worldCorners[3];

            if (first)
            {
                // The offsets are applied in the parent's local space, so the 50 units are local
                // units rather than world units. Each vertex moves inward; for example, corner 0
                // moves by (+50, +50) and corner 5 by (−50, +50).
                corners = corners.Select(e => (Vector2)transform.parent.InverseTransformPoint(e)).ToArray();
                corners[0] += new Vector2(FirstPositionOffset , FirstPositionOffset);
                corners[1] += new Vector2(FirstPositionOffset, -FirstPositionOffset);
                corners[2] += new Vector2(FirstPositionOffset, -FirstPositionOffset);
                corners[3] += new Vector2(-FirstPositionOffset, -FirstPositionOffset);
                corners[4] += new Vector2(-FirstPositionOffset, -FirstPositionOffset);
                corners[5] += new Vector2(-FirstPositionOffset , FirstPositionOffset);
                corners = corners.Select(e => (Vector2)transform.parent.TransformPoint(e)).ToArray();
            }

            return corners;
        }
        
        public Vector2 GetRandomPosition(bool first)
        {
            var corners = GetAvatarAreaCorners(first);
            Vector2 position;
            do
            {
                // x is drawn between vertices 0 and 5, and y between vertices 0 and 2. The loop
                // has no attempt limit and returns only once a sample lands inside the polygon.
                float x = UnityEngine.Random.Range(corners[0].x, corners[5].x);
                float y = UnityEngine.Random.Range(corners[0].y, corners[2].y);
                position = new Vector2(x, y);
            } while (!InRange(position, corners));
            return position;
        }

        private bool InRange(Vector2 position, Vector2[] avatarAreaCorners)
        {
            // Crossing-number test: each edge runs from vertex i−1 to vertex i, and vertex 0 pairs
            // with the last vertex. An odd count of edges crossed by the horizontal ray from
            // position means the point is inside.
            var count = 0;
            for (var i = 0; i < avatarAreaCorners.Length; i++)
            {
                var v1 = avatarAreaCorners[i] - position;
                var v2 = avatarAreaCorners[i != 0 ? i - 1 : avatarAreaCorners.Length - 1] - position;
                var det = v1.x * v2.y - v1.y * v2.x;
                // The y test is half-open (>= 0 against < 0), so a ray passing exactly through a
                // vertex is counted once. The sign of det keeps only crossings on one side of the
                // point.
                var crossesEdge = (v1.y >= 0 && v2.y < 0 && det > 0) || (v1.y < 0 && v2.y >= 0 && det < 0);
                if (crossesEdge)
                {
                    count++;
                }
            }

            return count % 2 == 1;
        }

        /// <summary>
        /// Emits once per frame from this component's Update, for observers that re-sort drawing
        /// order.
        /// </summary>
        public IObservable<Unit> OnUpdateSortingOrderAsObservable() => this.UpdateAsObservable();
    }
}
