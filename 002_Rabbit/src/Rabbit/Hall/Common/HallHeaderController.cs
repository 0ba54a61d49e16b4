/*
 * Plays the cancel sound when the header back button is clicked, then emits an empty event to
 * everything subscribed to the back observable.
 */
namespace Rabbit.Hall.Common
{
    using UnityEngine;
    using UniRx;

    public class HallHeaderController : MonoBehaviour, IHallHeaderInput
    {
        private readonly Subject<Unit> _backSubject = new Subject<Unit>();

        public IObservable<Unit> OnBackAsObservable()
        {
            return _backSubject;
        }

        public void OnClickBackButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
            _backSubject.OnNext(Unit.Default);
        }
    }
}
