/*
 * Loads avatar item prefabs through AvatarCache, places each copy under _root, and records an
 * effector for it under the key "avatarItemId_uniqueNumber". The same key is used as the
 * GameObject's name, so Remove can find the object by name and drop its effector. CreateCorutine
 * reports the new transform to an observer, or reports null if the key is already in use.
 * ActiveEffect and ClearEffect apply to every effector registered at the time they are called.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UniRx;
using Rabbit.Hall;

namespace Rabbit.Helper.Hall
{
    public class AvatarActivity : MonoBehaviour
    {
        /// <summary>
        /// Used in place of a real effector when the loaded costume has no AvatarItemEffector
        /// component.
        /// </summary>
        protected readonly IAvatarItemEffector _nullAnimator = new NullAvatarItemEffector();

        /// <summary>
        /// Key is "avatarItemId_uniqueNumber", for example item 105 with number 2 gives "105_2".
        /// The key is added when the costume is created and removed when it is destroyed.
        /// </summary>
        protected readonly System.Collections.Generic.Dictionary<string, IAvatarItemEffector> _animators = new System.Collections.Generic.Dictionary<string, IAvatarItemEffector>();

        [SerializeField]
        protected Transform _root;

        /// <summary>
        /// The coroutine yields only once. The load callback can run after the coroutine has
        /// finished, so the observer, not the end of the coroutine, signals that loading is done.
        /// </summary>
        public virtual IEnumerator CreateCorutine(IObserver<Transform> observer, int avatarItemId, int uniqueNumber = 0)
        {
            Transform tr = null;

            var uniqueName = string.Format("{0}_{1}", avatarItemId, uniqueNumber);
            if (_animators.ContainsKey(uniqueName))
            {
                // A key that is already registered is not an error: the observer gets a null
                // transform and completes.
                observer.OnNext(tr);
                observer.OnCompleted();
                yield break;
            }

            AvatarCache.GetInstance().GetAvatar<GameObject>(avatarItemId, resource =>
            {
                if (_animators.ContainsKey(uniqueName))
                {
                    observer.OnNext(tr);
                    observer.OnCompleted();
                    return;
                }

                var costume = Instantiate(resource);
                costume.name = uniqueName;
                costume.transform.SetParent(_root, false);

                // The costume and all of its descendants, including inactive ones, take _root's
                // layer, so they draw with whatever draws _root.
                costume.layer = _root.gameObject.layer;
                costume.GetComponentsInChildren<Transform>(true).Foreach(e => { e.gameObject.layer = _root.gameObject.layer; });
                IAvatarItemEffector animator = costume.GetComponent<AvatarItemEffector>();

                if (animator == null)
                {
                    animator = _nullAnimator;
                }

                // Each new item starts with its shader reset and its effect stopped, and stays
                // idle until ActiveEffect(true) is called.
                animator.ResetShader();
                animator.Stop();

                // The key is checked again at the start of this callback, since the check above
                // happens before loading.
                _animators.Add(uniqueName, animator);

                tr = costume.transform;

                observer.OnNext(tr);
                observer.OnCompleted();
            });

            yield return null;
        }

        public virtual void Remove(int avatarItemId)
        {
            // Uses unique number 0, the same default that CreateCorutine uses.
            Remove(avatarItemId, 0);
        }

        /// <summary>
        /// アバターアイテムを削除
        /// </summary>
        public virtual void Remove(int avatarItemId, int uniqueNumber)
        {
            var uniqueName = string.Format("{0}_{1}", avatarItemId, uniqueNumber);
            // Find with a plain name searches only the direct children of _root.
            var tr = _root.Find(uniqueName);
            if (tr == null)
            {
                // 自分が目的のオブジェクトではない可能性があるので、少し待ってもう一度探す
                Observable.Timer(System.TimeSpan.FromSeconds(0.1f))
                          .First()
                          .Subscribe(_ =>
                          {
                              // One retry after 0.1 s. If the object is still missing, nothing is
                              // destroyed and the dictionary entry stays. AddTo(this) ties the
                              // timer to this component's lifetime.
                              tr = _root.Find(uniqueName);
                              if (tr != null)
                              {
                                    // 削除処理
                                    OnRemove(tr);
                                  Destroy(tr.gameObject);
                                  _animators.Remove(uniqueName);
                              }
                          })
                          .AddTo(this);
            }
            else
            {
                    // 削除処理
                    OnRemove(tr);
                Destroy(tr.gameObject);
                // The key is removed only after the object is destroyed, so the same id and number
                // can be created again later.
                _animators.Remove(uniqueName);
            }
        }

        public virtual void ActiveEffect(bool valid)
        {
            // Plays every registered effector when valid is true and stops them when it is false.
            // Null fallbacks receive the calls too.
            _animators.AsSafeEnumerable()
                      .Select(e => e.Value)
                      .Foreach(e =>
            {
                if (valid)
                {
                    e.Play();
                }
                else
                {
                    e.Stop();
                }
            });
        }

        /// <summary>
        /// Stops and then clears every effector, but leaves them registered, so ActiveEffect can
        /// still reach them.
        /// </summary>
        public void ClearEffect()
        {
            _animators.AsSafeEnumerable()
                      .Select(e => e.Value)
                      .Foreach(e =>
            {
                e.Stop();
                e.Clear();
            });
        }

        /// <summary>
        /// Called just before the matched object is destroyed; the base version does nothing.
        /// </summary>
        protected virtual void OnRemove(Transform target) { }
    }
}
