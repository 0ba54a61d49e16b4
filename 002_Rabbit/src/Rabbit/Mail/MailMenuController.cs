/*
 * Handles the mail menu buttons. Read all, sort and the unread, read and deleted tabs each play
 * the DONE sound and emit Unit. Delete all instead opens a two-button confirm dialog and emits the
 * delete request only from that dialog's decide button. _deleteOpenSubject reports whether the
 * confirm dialog is open.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Mail
{
    public class MailMenuController : MonoBehaviour, IMailMenuInput
    {
        private readonly Subject<Unit> _readAllSubject = new Subject<Unit>();

        private readonly Subject<Unit> _deleteAllSubject = new Subject<Unit>();

        private readonly Subject<Unit> _sortSubject = new Subject<Unit>();

        private readonly Subject<Unit> _unreadSubject = new Subject<Unit>();

        private readonly Subject<Unit> _readSubject = new Subject<Unit>();

        private readonly Subject<Unit> _deletedSubject = new Subject<Unit>();

        /// <summary>
        /// Emits true after the dialog is shown and false when it is cancelled. The decide path
        /// does not emit false.
        /// </summary>
        private readonly Subject<bool> _deleteOpenSubject = new Subject<bool>();

        public IObservable<Unit> OnReadAllAsObservable() => _readAllSubject;

        public IObservable<Unit> OnDeleteAllAsObservable() => _deleteAllSubject;

        public IObservable<Unit> OnSelectUnreadAsObservable() => _unreadSubject;

        public IObservable<Unit> OnSelectReadAsObservable() => _readSubject;

        public IObservable<Unit> OnSelectDeletedAsObservable() => _deletedSubject;

        public IObservable<Unit> OnSortAsObservable() => _sortSubject;

        public IObservable<bool> OnDeleteOpenAsObservable() => _deleteOpenSubject;

        public void OnClickReadAll()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _readAllSubject.OnNext(Unit.Default);
        }

        public void OnClickDeleteAll()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            // A flag local to this dialog, captured by the decide callback, so repeated decide
            // presses send the delete-all request at most once.
            var buttonPressed = false;
            DialogManager.Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(MST_MESSAGE.MAIL.MAIL_DELETE_MESSAGE)
                .SetDecideButton(
                    MESSAGE_DEFINE.BUTTON.DONE,
                    APP_DEFINE.SE_ID.DONE,
                    _ =>
                    {
                        if (!buttonPressed)
                        {
                            buttonPressed = true;
                            _deleteAllSubject.OnNext(Unit.Default);
                        }
                    })
                .SetCancelButton(
                    MESSAGE_DEFINE.BUTTON.CANCEL,
                    APP_DEFINE.SE_ID.CANCEL,
                    _ =>
                    {
                        // Cancelling sends no delete request and only reports that the dialog has
                        // closed.
                        _deleteOpenSubject.OnNext(false);
                    });
            // Emitted after the dialog has been built and shown, so observers see true once the
            // dialog is up.
            _deleteOpenSubject.OnNext(true);
        }

        public void OnSelectUnread()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _unreadSubject.OnNext(Unit.Default);
        }

        public void OnSelectRead()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _readSubject.OnNext(Unit.Default);
        }

        public void OnSelectDeleted()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _deletedSubject.OnNext(Unit.Default);
        }

        public void OnClickSort()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _sortSubject.OnNext(Unit.Default);
        }
    }
}
