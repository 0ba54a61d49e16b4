/*
 * Exposes four friend-menu actions as observables and raises them from button clicks. Like plays
 * the done sound and fires at once. Friend request, reject and accept each play the sound and then
 * open a confirmation dialog. The matching subject fires only from that dialog's decide callback,
 * so closing the dialog any other way emits nothing.
 */
namespace Rabbit.Hall.Friend
{
    using UniRx;
    using UnityEngine;

    public class FriendMenuController : MonoBehaviour, IFriendMenuInput
    {
        private readonly Subject<Unit> _likeSubject = new Subject<Unit>();
        private readonly Subject<Unit> _friendRequestSubject = new Subject<Unit>();
        private readonly Subject<Unit> _friendRejectSubject = new Subject<Unit>();
        private readonly Subject<Unit> _friendAcceptSubject = new Subject<Unit>();

        public IObservable<Unit> OnLikeAsObservable()
        {
            return _likeSubject;
        }

        public IObservable<Unit> OnFriendRequestAsObservable()
        {
            return _friendRequestSubject;
        }

        public IObservable<Unit> OnFriendRejectAsObservable()
        {
            return _friendRejectSubject;
        }

        public IObservable<Unit> OnFriendAcceptAsObservable()
        {
            return _friendAcceptSubject;
        }

        public void OnClickLikeButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _likeSubject.OnNext(Unit.Default);
        }

        public void OnClickFriendRequestButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            // The decide callback ignores its argument; pressing the dialog's decide button is the
            // only path shown here that raises the friend request event.
            DialogManager.Show<ButtonStandardDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
                .SetMessage(MST_MESSAGE.FRIEND.FRIEND_SEND_MESSAGE)
                .SetDecideButton(MST_MESSAGE.FRIEND.FRIEND_SUCCES_BTN, APP_DEFINE.SE_ID.DONE, _ =>
                {
                    _friendRequestSubject.OnNext(Unit.Default);
                });
        }

        public void OnClickFriendRejectButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            // The reject and accept dialogs set the pink colour, while the request dialog keeps
            // the dialog's default colour.
            DialogManager.Show<ButtonStandardDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
                .SetColor(DialogController.ColorType.Pink)
                .SetMessage(MST_MESSAGE.FRIEND.FRIEND_ACCEPT_RELEASE_MESSAGE)
                .SetDecideButton(MST_MESSAGE.FRIEND.FRIEND_RELEASE_BTN, APP_DEFINE.SE_ID.DONE, _ =>
                {
                    _friendRejectSubject.OnNext(Unit.Default);
                });
        }

        /// <summary>
        /// This click leads to the accept confirmation, and confirming emits on the accept subject,
        /// because no separate wait subject exists.
        /// </summary>
        public void OnClickFriendWaitButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            DialogManager.Show<ButtonStandardDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
                .SetMessage(MST_MESSAGE.FRIEND.FRIEND_ACCEPT_MESSAGE)
                .SetColor(DialogController.ColorType.Pink)
                .SetDecideButton(MST_MESSAGE.FRIEND.FRIEND_AGREEMENT_BTN_TEXT, APP_DEFINE.SE_ID.DONE, _ =>
                {
                    _friendAcceptSubject.OnNext(Unit.Default);
                });
        }
    }
}
