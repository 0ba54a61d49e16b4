/*
 * Picks spots inside a UI region where avatars may stand. Init reads the NGUI sprite _avatarArea
 * and caps its width at 1140. It then caches a bounding rect and a six-corner polygon, both in the
 * local space of the sprite's parent. GetRandomPosition samples that rect until CanLocate's
 * point-in-polygon test passes, and InverserTransformFromPosition undoes the mapping it applies.
 * Init must run first: before it the corner list is empty, so CanLocate rejects every point and
 * the sampling loop would not end.
 */
using Rabbit.Helper.Hall.TopAndPreview;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class AvatarArea : MonoBehaviour
    {
        [SerializeField] UISprite _avatarArea;
        [SerializeField] UIWidget _ngAreaL;
        [SerializeField] UIWidget _ngAreaR;
        [SerializeField] Transform _avatarRoot;
        [SerializeField] StageStandingPosition[] _standingPositions;

        [SerializeField] float _blinkDuration;
        [SerializeField] Transform _uiCameraTrans;
        [SerializeField] UITweener _uITweener;
        [SerializeField] SpriteRenderer _avatarAreaSprite;

        Rect _avatarAreaRect;
        List<Vector2> _avatarAreaCorners = new List<Vector2>();

        public void Init()
        {
            _avatarArea.Update();
            // Width is clamped before the rect and corners are read, so both caches reflect the
            // clamped size.
            if(_avatarArea.width > 1140)
            {
                _avatarArea.width = 1140;
            }
            _avatarAreaRect = GetRect();
            _avatarAreaCorners = GetAvatarAreaCorners();
        }

        public Dictionary<int,Vector2[]> GetStandingPositions()
        {
            var standingPositions = new Dictionary<int, Vector2[]>();
            _standingPositions.Foreach(e =>
            {
                // Each position is taken from _avatarRoot's local space to world space, and the
                // cast to Vector2 drops z. Entries are keyed by Count, so two entries with the
                // same Count make Add throw.
                var positions = e.Positions.Select(l => (Vector2)_avatarRoot.TransformPoint(l)).ToArray();
                standingPositions.Add(e.Count, positions);
            });

            return standingPositions;
        }

        Rect GetRect()
        {
            var corners = _avatarArea.worldCorners;
            var localPositions = new Vector3[corners.Length];
            for (int i = 0; i < corners.Length; i++)
            {
                localPositions[i] = _avatarArea.parent.transform.InverseTransformPoint(corners[i]);
            }
            // NGUI's worldCorners run bottom-left, top-left, top-right, bottom-right, so index 0
            // is the origin and index 2 minus index 0 is the size; e.g. corners (-500,-200) and
            // (500,300) give a 1000 by 500 rect.
            var rect = new Rect(localPositions[0],localPositions[2] - localPositions[0]);
            return rect;
        }

        List<Vector2> GetAvatarAreaCorners()
        {
            var corners = new List<Vector2>();
            // The polygon runs through the area's bottom-left corner, then the bottom-left and
            // bottom-right corners of _ngAreaL and then of _ngAreaR, and ends at the area's
            // bottom-right corner. CanLocate closes it by joining the last corner back to the
            // first.
            corners.Add(_avatarArea.worldCorners[0]);
            corners.Add(_ngAreaL.worldCorners[0]);
            corners.Add(_ngAreaL.worldCorners[3]);
            corners.Add(_ngAreaR.worldCorners[0]);
            corners.Add(_ngAreaR.worldCorners[3]);
            corners.Add(_avatarArea.worldCorners[3]);

            return corners.Select(e =>
            {
                return (Vector2)_avatarArea.parent.transform.InverseTransformPoint(e);
            }).ToList();
        }

        public Vector2 GetRandomPosition()
        {
            var position = Vector2.zero;
            // Rejection sampling: how many tries this takes depends on how much of the rect the
            // polygon covers.
            do
            {
                var x = _avatarAreaRect.position.x + Random.Range(0, _avatarAreaRect.size.x);
                var y = _avatarAreaRect.position.y + Random.Range(0, _avatarAreaRect.size.y);
                position = new Vector2(x, y);
            } while (!CanLocate(position));
            // The accepted point is mapped with _uiCameraTrans.TransformPoint.
            return _uiCameraTrans.TransformPoint(position);
        }

        public bool CanLocate(Vector2 point)
        {
            // Crossing-number test: p2→p1 is the edge from the previous corner to the current one,
            // both relative to the point. The sign of their cross product outerP tells on which
            // side of the point the edge crosses its horizontal line, and a corner level with the
            // point counts as above it.
            int crossPointCount = 0;
            for (int i = 0; i < _avatarAreaCorners.Count; i++)
            {
                Vector2 p1 = _avatarAreaCorners[i] - point;
                Vector2 p2 = _avatarAreaCorners[i != 0 ? i - 1 : _avatarAreaCorners.Count - 1] - point;

                float outerP = p1.x * p2.y - p1.y * p2.x;

                if (p1.y >= 0f && p2.y < 0f && outerP > 0f)
                {
                    crossPointCount++;
                }
                else if (p1.y < 0f && p2.y >= 0f && outerP < 0f)
                {
                    crossPointCount++;
                }
            }
            // Odd means inside. For corners (0,0),(0,2),(2,2),(2,0), point (1,1) counts only the
            // edge (0,0)→(0,2), giving 1 and true. Point (3,1) also counts (2,2)→(2,0), giving 2
            // and false.
            return (crossPointCount % 2) == 1;
        }

        public Vector2 InverserTransformFromPosition(Vector2 localPosition)
        {
            return _uiCameraTrans.InverseTransformPoint(localPosition);
        }

        public void SetBlickAnimation(bool animating)
        {
            // The tweener is switched on or off and the sprite alpha is reset to 0 either way, so
            // turning the blink off leaves the sprite fully transparent.
            _uITweener.enabled = animating;
            var color = _avatarAreaSprite.color;
            color.a = 0;
            _avatarAreaSprite.color = color; 
        }
    }
}
