/*
 * Builds the loading sequence that runs on entering the costume screen. OnEnter returns a cold
 * observable. Subscribing to it fetches the costume response, downloads the resources for it,
 * shows the avatar loader, caches the avatar effects the response lists, and then hides the
 * loader. Each SelectMany uses a result selector that discards the inner value, so subscribers
 * receive the original response once every step for it has finished.
 */
using UniRx;
using Rabbit;

namespace Rabbit.Model.Hall.Costume
{
    public class HallCostumeSceneModel
    {
        /// <summary>
        /// サーバとのやり取り
        /// </summary>
        private readonly IHallBackstageGetCostumeRepository _hallBackstageGetCostumeRepository;
        /// <summary>
        /// 画像などのダウンロード
        /// </summary>
        private readonly IHallCostumeSceneResourceRepository _hallCostumeSceneResourceRepository;

        public HallCostumeSceneModel(
            IHallBackstageGetCostumeRepository hallBackstageGetCostumeRepository,
            IHallCostumeSceneResourceRepository hallCostumeSceneResourceRepository)
        {
            _hallBackstageGetCostumeRepository = hallBackstageGetCostumeRepository;
            _hallCostumeSceneResourceRepository = hallCostumeSceneResourceRepository;
        }

        public IObservable<HallBackstageGetCostumeResponse> OnEnter()
        {
            return Observable.FromCoroutine<HallBackstageGetCostumeResponse>(
                (observer, cancellationToken) => _hallBackstageGetCostumeRepository.GetResponseCoruoutine(observer,
                    cancellationToken))
                .SelectMany(e =>
                    Observable.FromCoroutine<Unit>(observer => _hallCostumeSceneResourceRepository.DownloadResourceCorouine(observer, e)),
                    (response, _) => response)
                .Do(_ => Rabbit.Hall.AvatarCache.GetInstance().ShowLoader())
                .SelectMany(e => Rabbit.Hall.AvatarCache.GetInstance().CacheAvatarEffectAsObservable(e.GetAvatarEffectResourceIdList()),
                    (response, unit) => response)
                .Do(_ => Rabbit.Hall.AvatarCache.GetInstance().HideLoader());
        }
    }
}
