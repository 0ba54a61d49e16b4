/*
 * Plays the done sound when the friend-list button is pressed, then emits an empty event so
 * subscribers can switch the footer.
 */
namespace Rabbit.Hall.Friend
{
    using UniRx;
    using UnityEngine;

    public class FriendSceneController : MonoBehaviour, IFriendSceneInput
    {
        private readonly Subject<Unit> _switchFooterSubject = new Subject<Unit>();

        public IObservable<Unit> OnSwitchFooterAsObservable()
        {
            return _switchFooterSubject;
        }

        /// <summary>
        ///     フレンドリストボタンを押した時のイベント
        /// </summary>
        public void OnClickFriendListButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _switchFooterSubject.OnNext(Unit.Default);
        }
    }
}
