/*
 * Passes the random-visit button click to subscribers of its observable as an empty event, with no
 * sound or confirmation step.
 */
namespace Rabbit.Hall.Friend
{
    using UniRx;
    using UnityEngine;

    public class FriendListController : MonoBehaviour, IFriendListInput
    {
        private readonly Subject<Unit> _randomVisitSubject = new Subject<Unit>();

        public IObservable<Unit> OnRandomVisitAsObservable()
        {
            return _randomVisitSubject;
        }

        public void OnClickRandomVisitButton()
        {
            _randomVisitSubject.OnNext(Unit.Default);
        }
    }
}
