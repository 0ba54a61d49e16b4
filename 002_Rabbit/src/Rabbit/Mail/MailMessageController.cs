/*
 * Forwards delete-confirm and lock presses on the mail message view to observers, playing the DONE
 * sound before each emission. The delete confirmation here emits at once, with no dialog of its
 * own.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Mail
{
    public class MailMessageController : MonoBehaviour, IMailMessageInput
    {
        private readonly Subject<Unit> _deleteConfirmSubject = new Subject<Unit>();

        private readonly Subject<Unit> _lockSubject = new Subject<Unit>();

        public IObservable<Unit> OnDeleteConfirmAsObservable() => _deleteConfirmSubject;

        public IObservable<Unit> OnLockAsObservable() => _lockSubject;

        public void OnClickDeleteConfirm()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _deleteConfirmSubject.OnNext(Unit.Default);
        }

        public void OnClickLock()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _lockSubject.OnNext(Unit.Default);
        }
    }
}
