/*
 * Forwards button presses on a mail entry (select, lock, left arrow and right arrow) to observers.
 * Each handler plays the DONE sound and then emits Unit on its own subject.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Mail
{
    public class MailContentController : MonoBehaviour , IMailContentInput
    {
        /// <summary>
        /// A plain Subject does not replay past values, so an observer sees only the clicks made
        /// after it subscribed.
        /// </summary>
        private readonly Subject<Unit> _mailSubject = new Subject<Unit>();

        private readonly Subject<Unit> _lockSubject = new Subject<Unit>();

        private readonly Subject<Unit> _leftSubject = new Subject<Unit>();

        private readonly Subject<Unit> _rightSubject = new Subject<Unit>();

        public IObservable<Unit> OnSelectAsObservable() => _mailSubject;

        public IObservable<Unit> OnLockAsObservable() => _lockSubject;

        public IObservable<Unit> OnLeftArrowAsObservable() => _leftSubject;
        
        public IObservable<Unit> OnRightArrowAsObservable() => _rightSubject;

        public void OnClickMail()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _mailSubject.OnNext(Unit.Default);
        }

        public void OnClickLock()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _lockSubject.OnNext(Unit.Default);
        }

        public void OnClickLeftArrow()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _leftSubject.OnNext(Unit.Default);
        }

        public void OnClickRightArrow()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _rightSubject.OnNext(Unit.Default);
        }
    }
}
