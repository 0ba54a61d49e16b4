/*
 * Holds avatar motion icons in a UIGrid. AddMotion places a Transform in the grid at unit scale,
 * and Clear removes every child and passes each one to a return callback such as a pool's Return.
 * RepositionCoroutine re-lays out the grid over several frames before signalling its observer
 * once.
 */
namespace Rabbit.Helper.Hall.Costume
{
    using System;
    using System.Collections;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// アバターモーションリスト
    /// </summary>
    public class AvatarMotionList : MonoBehaviour
    {
        /// <summary>
        /// アバターモーショングリッド
        /// </summary>
        [SerializeField]
        private UIGrid _avatarMotionGrid;

        /// <summary>
        /// アバター装束モーション追加
        /// </summary>
        /// <param name="avatarMotion">アバター装束</param>
        public void AddMotion(Transform avatarMotion)
        {
            this._avatarMotionGrid.AddChild(avatarMotion);
            // Scale is forced to one so each icon shows at the same size whatever scale it had
            // under its previous parent.
            avatarMotion.localScale = Vector3.one;
        }

        /// <summary>
        /// クリア
        /// </summary>
        /// <param name="returnPool">返却用アクション</param>
        public void Clear(Action<Transform> returnPool)
        {
            this._avatarMotionGrid.GetChildList().ForEach(
                e =>
                {
                    this._avatarMotionGrid.RemoveChild(e);
                    returnPool(e);
                });
        }

        /// <summary>
        /// 再配置コルーチン
        /// </summary>
        /// <param name="observer">呼び出し元オブザーバー</param>
        public IEnumerator RepositionCoroutine(IObserver<Unit> observer)
        {
            // Waits a frame, turns the grid off and on across the next frames, then repositions;
            // the observer gets its single value only after Reposition has run.
            yield return null;

            this._avatarMotionGrid.gameObject.SetActive(false);

            yield return null;

            this._avatarMotionGrid.gameObject.SetActive(true);

            yield return null;

            this._avatarMotionGrid.Reposition();

            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }
    }
}
