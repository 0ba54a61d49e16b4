/*
 * Handles the back and next buttons of the mail screen. Each press plays the DONE sound and emits
 * Unit on its own subject for whatever presenter subscribes.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Mail
{
    public class MailNavigationController : MonoBehaviour, IMailNavigationInput
    {
        private readonly Subject<Unit> _backSubject = new Subject<Unit>();

        private readonly Subject<Unit> _nextSubject = new Subject<Unit>();

        public IObservable<Unit> OnBackAsObservable() => _backSubject;

        public IObservable<Unit> OnNextAsObservable() => _nextSubject;

        public void OnClickBack()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _backSubject.OnNext(Unit.Default);
        }

        public void OnClickNext()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            _nextSubject.OnNext(Unit.Default);
        }
    }
}
