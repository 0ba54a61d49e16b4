/*
 * Loads wall-chat avatars and places each one under one of two parents, chosen by the avatar's
 * position group. CreateCorutine stores each instance in the inherited animator table under the
 * key "avatarItemId_uniqueNumber", loads the asset through the avatar cache, and then reports the
 * placed Transform to the observer. Remove clears the base entries first and then the instance
 * with unique number 0 under the front blackout parent, together with its table entry.
 */
using System;
using System.Collections;
using System.Linq;
using Rabbit.Hall;
using Rabbit.Helper;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// ウォールチャットのアバターを制御する
    /// </summary>
    public class StageWallAvatarActivity: AvatarActivity
    {
        [SerializeField]
        private Transform _frontBlackout = default;

        #region method

        public override IEnumerator CreateCorutine(IObserver<Transform> observer, int avatarItemId, int uniqueNumber = 0)
        {
            Transform item = default;
            var uniqueName = $"{avatarItemId}_{uniqueNumber}";
            // An existing key returns early: the observer gets the default (null) Transform and
            // completes, and no new instance is made.
            if (_animators.ContainsKey(uniqueName)) {
                observer.OnNext(item);
                observer.OnCompleted();
                yield break;
            }

            AvatarCache.GetInstance().GetAvatar<GameObject>(avatarItemId, (resource) =>
            {
                // The key is checked again inside the callback because the same key may have been
                // added while the load was pending.
                if (_animators.ContainsKey(uniqueName)) {
                    observer.OnNext(item);
                    observer.OnCompleted();
                    return;
                }

                var avatarItem = Instantiate(resource);
                avatarItem.name = uniqueName;

                avatarItem.transform.SetParent(_root, false);

                // Avatars without an effector get the shared null animator stored in their place,
                // and the effector is reset and stopped before it is stored.
                IAvatarItemEffector effect = (IAvatarItemEffector)avatarItem.GetComponent<AvatarItemEffector>();
                if (effect == null)
                {
                    effect = _nullAnimator;
                }
                effect.ResetShader();
                effect.Stop();

                _animators.Add(uniqueName, effect);

                item = avatarItem.transform;

                // Single throws unless exactly one master row matches the id. Position group 3 and
                // higher goes under the front blackout, and its layer is applied to every
                // descendant, inactive ones included. Lower groups stay under the root with the
                // root's layer. Example: group 2 goes to the root.
                var avatarItemData = Cache.mst.AvatarItem.Select(e => e.Value).Single(e => e.AvatarItemID == avatarItemId);
                var positionGroup = avatarItemData.PositionGroup;

                if (positionGroup >= 3)
				{
                    item.SetParent(_frontBlackout, false);
                    avatarItem.SetLayer(_frontBlackout.gameObject.layer);
                    avatarItem.GetComponentsInChildren<Transform>(true).Foreach(e => e.gameObject.layer = _frontBlackout.gameObject.layer);
                }
                else
				{
                    item.SetParent(_root, false);
                    avatarItem.SetLayer(_root.gameObject.layer);
                    avatarItem.GetComponentsInChildren<Transform>(true).Foreach(e => e.gameObject.layer = _root.gameObject.layer);
                }

                observer.OnNext(item);
                observer.OnCompleted();
            });
            yield return null;
        }

        public override void Remove(int avatarItemId)
		{
            base.Remove(avatarItemId);
            // Only the instance with unique number 0 is looked for here, which matches the default
            // uniqueNumber of CreateCorutine.
            var id = string.Format("{0}_{1}", avatarItemId, 0);
            var charaAnime = _frontBlackout.Find(id);
            if (charaAnime != null)
			{
                Destroy(charaAnime.gameObject);
                _animators.Remove(id);
            }
		}

        #endregion
    }
}
