/*
 * Loads frame avatar items, creates one object per item-and-number key, and parents it in front or
 * behind according to the item's master-data position group. CreateCorutine reports the new
 * Transform, or null when the key already exists, through the observer. Remove calls the base
 * removal and then also destroys a matching object under the front root.
 */
using System.Collections;
using System.Linq;
using Rabbit.Hall;
using Rabbit.Model.Hall;
using Rabbit.Presenter.Hall;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// フレームのアバターアクティビティ
    /// </summary>
    public class FrameAvatarActivity : AvatarActivity
    {
        /// <summary> 手前表示Transfrom </summary>
        [SerializeField]
        private Transform _frontRoot;

        public override IEnumerator CreateCorutine(IObserver<Transform> observer, int avatarItemId, int uniqueNumber = 0)
        {
            Transform tr = null;
            // Example: item 105 with number 0 gives "105_0"; the object is named with this key so
            // that Remove can find it by name.
            var uniqueName = string.Format("{0}_{1}", avatarItemId, uniqueNumber);

            if (_animators.ContainsKey(uniqueName))
            {
                observer.OnNext(tr);
                observer.OnCompleted();
                yield break;
            }

            // The key is checked again inside the callback because it may have been registered
            // before the resource arrived; in both early exits the observer gets null.
            AvatarCache.GetInstance().GetAvatar<GameObject>(avatarItemId, resource =>
            {
                if (_animators.ContainsKey(uniqueName))
                {
                    observer.OnNext(tr);
                    observer.OnCompleted();
                    return;
                }

                var go = Instantiate<GameObject>(resource);
                go.name = uniqueName;

                // Items without an AvatarItemEffector fall back to _nullAnimator, so every
                // registered key maps to an effector, reset and stopped before use.
                IAvatarItemEffector animator = go.GetComponent<AvatarItemEffector>();
                if (animator == null)
                {
                    animator = _nullAnimator;
                }
                animator.ResetShader();
                animator.Stop();
                _animators.Add(uniqueName, animator);
                tr = go.transform;

                // Single throws unless exactly one master entry has this item ID.
                var positionGroup = Cache.mst.AvatarItem.Select(e => e.Value).Single(e => e.AvatarItemID == avatarItemId).PositionGroup;

                //オーダーが1だったら手前に配置
                if (positionGroup == 1)
                {
                    tr.SetParent(_frontRoot, false);
                    go.GetComponentsInChildren<Transform>(true).Foreach(e => e.gameObject.layer = _frontRoot.gameObject.layer);
                }
                else
                {
                    tr.SetParent(_root, false);
                    go.GetComponentsInChildren<Transform>(true).Foreach(e => e.gameObject.layer = _root.gameObject.layer);
                }
                observer.OnNext(tr);
                observer.OnCompleted();
                
            });

            // The coroutine yields once and ends, while the observer is signalled from the cache
            // callback.
            yield return null;
        }

        public override void Remove(int avatarItemId)
        {
            base.Remove(avatarItemId);

            var key = string.Format("{0}_{1}", avatarItemId, 0);
            // Only number 0 is looked up, and Find searches _frontRoot's direct children by name.
            var tr = _frontRoot.Find(key);
            if (tr != null)
            {
                Destroy(tr.gameObject);
                _animators.Remove(key);
            }
        }
    }
}
