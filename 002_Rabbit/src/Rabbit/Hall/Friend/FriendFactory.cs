/*
 * Instantiates the friend prefab, binds a new FriendUseCase to the prefab's FriendController and
 * FriendPresenter, announces the new object's Transform to OnCreateAsObservable subscribers, and
 * returns the use case to the caller.
 */
namespace Rabbit.Hall.Friend
{
    using UniRx;
    using UnityEngine;

    public class FriendFactory : MonoBehaviour, IFriendObjectFactory, IFriendFactory
    {
        [SerializeField]
        private GameObject _friendPrefab;

        /// <summary>
        /// 生成通知
        /// </summary>
        private readonly Subject<Transform> _createSubject = new Subject<Transform>();

        public IObservable<Transform> OnCreateAsObservable()
        {
            return this._createSubject;
        }

        public FriendUseCase Create(FriendResponse friendResponse, string friendUserId)
        {
            var id = Instantiate(this._friendPrefab);
            var controller = id.GetComponent<FriendController>();
            var useCase = new FriendUseCase(controller, friendResponse, friendUserId);
            var presenter = id.GetComponent<FriendPresenter>();
            presenter.Init(useCase);

            // The Transform is published only after presenter.Init, so subscribers receive an
            // object that is already bound to its use case.
            this._createSubject.OnNext(id.transform);

            return useCase;
        }
    }
}
