/*
 * Builds a scene object and its use case for one avatar item, choosing how to build it from the
 * item's master-data category. CreateCoroutine does all of its work in its first step and then
 * ends, reporting through the given observer: an error for an unknown item, or else an optional
 * value followed by completion. Each avatar that is built and not cancelled is also sent, as its
 * transform paired with its use case, to subscribers of OnCreateAsObservable before the caller's
 * observer hears of it. Idol avatars receive the serialized effect factory so their presenter can
 * spawn effects.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
    public class AvatarFactory : MonoBehaviour, IAvatarObjectFactory, IAvatarFactory
    {
        [SerializeField] private GameObject _idolPrefab;
        
        [SerializeField] private AvatarEffectFactory _avatarEffectFactory;
        
        /// <summary>
        /// Hot stream shared by every creation made by this factory; subscribers see only avatars
        /// created after they subscribe, and cancelled creations are never pushed.
        /// </summary>
        private readonly Subject<Tuple<Transform, AbstractAvatarUseCase>> _createSubject = new Subject<Tuple<Transform, AbstractAvatarUseCase>>();
        
        public IObservable<Tuple<Transform, AbstractAvatarUseCase>> OnCreateAsObservable()
        {
            return _createSubject;
        }

        public IEnumerator CreateCoroutine(
            IObserver<AbstractAvatarUseCase> observer,
            CancellationToken cancellationToken,
            int id,
            AvatarSet.Body body,
            Func<bool, Vector2> getRandomPosition,
            Model.Hall.Common.UserAvatarItemInfoResponse avatarItemInfo = null
        )
        {
            MstAvatarItem mst;
            // TryGetValue leaves mst null when the id is absent, and the next check relies on
            // that.
            Cache.mst.AvatarItem.TryGetValue(body.AvatarItemID, out mst);
            
            if (mst == null)
            {
                // For a missing master entry only OnError is raised; OnCompleted is not called on
                // this path.
                observer.OnError(
                    new ArgumentOutOfRangeException("avatar_item_id",
                        "avatar_item_id : " + body.AvatarItemID + " is not found in 'm_avatar_item'")
                );
            }
            else
            {
                AbstractAvatarUseCase useCase = null;
                
                var avatarGo = AvatarCache.GetInstance().GetAvatar<GameObject>(mst.AvatarItemID);
                
                // The stored integer is converted to the enum; any value that is neither IDOL nor
                // STAGE_ITEM goes to the generic avatar path.
                var category = (Hall.Common.CATEGORY) Enum.ToObject(typeof(Hall.Common.CATEGORY), mst.Category);
                switch (category)
                {
                    case Hall.Common.CATEGORY.IDOL:
                        var spineResource = AvatarCache.GetInstance().GetAvatar<SpineResource>(mst.AvatarItemID);
                        // For idols the cached GameObject fetched above is replaced by a fresh
                        // copy of the idol prefab, and the look comes from the Spine atlas, json
                        // and texture instead.
                        avatarGo = Instantiate(_idolPrefab);
                        var idolController = avatarGo.GetComponent<IdolController>();
                        var idolPresenter = avatarGo.GetComponent<IdolPresenter>();
                        var idolUseCase = new IdolUseCase(idolController, id, mst, avatarItemInfo);
                        
                        // Controller timings (message interval minimum, maximum and duration in
                        // seconds) come from config and are set before the use case and presenter
                        // are initialised.
                        idolController.Init(MST_CONFING.AVATAR_MESSAGE_INTERVAL_MIN_SECOND, MST_CONFING.AVATAR_MESSAGE_INTERVAL_MAX_SECOND, MST_CONFING.AVATAR_MESSAGE_DURATION_SECOND);
                        
                        idolUseCase.Init();
                        idolPresenter.SetSkeletonAnimation(spineResource.Atlas, spineResource.Json, spineResource.Texture);
                        idolPresenter.Init(idolUseCase, _avatarEffectFactory, getRandomPosition);
                        
                        useCase = idolUseCase;
                        break;
                    case Hall.Common.CATEGORY.STAGE_ITEM:
                        avatarGo = Instantiate(avatarGo);
                        var stageItemController = avatarGo.GetComponent<StageItemController>();
                        var stageItemPresenter = avatarGo.GetComponent<StageItemPresenter>();
                        var stageItemUseCase = new StageItemUseCase(stageItemController, id, mst, body);
                        
                        // On this path the presenter is bound before the use case is initialised,
                        // the reverse of the idol path.
                        stageItemPresenter.Init(stageItemUseCase);
                        stageItemUseCase.Init();

                        useCase = stageItemUseCase;
                        break;
                    default:
                        avatarGo = Instantiate(avatarGo);
                        var avatarPresenter = avatarGo.GetComponent<AvatarPresenter>();
                        // The generic use case takes the presenter's maximum duration, so the
                        // presenter must be read from the new instance before the use case is
                        // built.
                        var avatarUseCase = new AvatarUseCase(id, mst, avatarPresenter.GetMaxDuration());
                        avatarPresenter.Init(avatarUseCase);
                        
                        useCase = avatarUseCase;
                        break;
                }

                // Cancellation is checked only after the object is built; a cancelled request
                // destroys it and emits no value, but the observer is still completed below.
                if (cancellationToken.IsCancellationRequested)
                {
                    Destroy(avatarGo);
                    useCase = null;
                }
                else
                {
                    _createSubject.OnNext(Tuple.Create(avatarGo.transform, useCase));
                    observer.OnNext(useCase);
                }

                observer.OnCompleted();
            }

            // Nothing is awaited, so the coroutine ends on its first step.
            yield break;
        }
    }
}
