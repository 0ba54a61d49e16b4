/*
 * Downloads the hall avatar asset bundles for the given item ids, plus the effect bundles of
 * category-1 motions whose effect id is nonzero, through the file manager's download dialog. The
 * coroutine waits each frame until the finish callback fires, emits one value unless cancelled,
 * and then completes. A download failure is reported as ResourceDownloadException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using static APP_DEFINE.ACCESS;

namespace Rabbit.Hall.Friend {
	public class ResourceRepository : IResourceRepository {
		public IEnumerator GetResourceCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, List<int> avatarItemIds) {
			var connecting = true;

			void onFinish(AccessKeeper _) => connecting = false;
			var resourceDownload = new ResourceDownLoad(onFinish);

			avatarItemIds.ForEach(e => {
				var asset = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, e);
				resourceDownload.AddUnityAsset(asset);
			});

			Cache.mst.AvatarMotion
				.Where(e => e.Value.EffectResourceId != 0 && e.Value.MotionCategory == 1)
				.Distinct()
				.Foreach(e => {
					var effect = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, e.Value.EffectResourceId);
					resourceDownload.AddUnityAsset(effect);
				});
			FileManager.Instance.ShowResourceDownloadDialog(
				resourceDownload,
				LOADER_TYPE.Download,
				null,
				() => observer.OnError(new ResourceDownloadException()));

			while (connecting) yield return null;
			if (!cancellationToken.IsCancellationRequested) {
				observer.OnNext(Unit.Default);
			}
			observer.OnCompleted();
		}
	}
}
