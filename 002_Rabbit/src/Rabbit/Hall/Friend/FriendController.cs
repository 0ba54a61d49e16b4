/*
 * Passes a click on a friend entry straight to subscribers of the visit observable as an empty
 * event, with no sound.
 */
namespace Rabbit.Hall.Friend
{
    using UniRx;
    using UnityEngine;

    public class FriendController : MonoBehaviour, IFriendInput
    {
        private readonly Subject<Unit> _visitSubject = new Subject<Unit>();

        public IObservable<Unit> OnVisitAsObservable()
        {
            return _visitSubject;
        }

        public void OnClickFriend()
        {
            _visitSubject.OnNext(Unit.Default);
        }
    }
}
