/*
 * Provides two coroutines that the shop screen drives through an IObserver. The first fetches the
 * exchange index from the server and wraps it in a UserShopIndexResponse. The second queues the
 * icon images, effect asset bundles and showcase banners the shop needs, then shows a download
 * dialog. Each coroutine starts its work and yields one frame at a time until a callback clears
 * its local connecting flag. It then sends OnNext unless the token was cancelled, followed by
 * OnCompleted.
 */
using System;
using System.Collections;
using System.Linq;
using Rabbit.Model.Hall.Common;
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	public class HallShopRepository : IHallShopRepository
	{
		public IEnumerator GetResponseCoroutine(IObserver<UserShopIndexResponse> observer,
			CancellationToken cancellationToken)
		{
			// Only the success callback clears this flag, and the loop below checks it once per
			// frame.
			var connecting = true;

			// 成功時の処理
			UserShopIndexResponse response = null;

			Action<ServerAccess, AppData> onSuccess = (access, appData) =>
			{
				response = new UserShopIndexResponse(appData);
				
				connecting = false;
			};

			// 失敗時の処理
			Action<Access> onError = access =>
			{
				observer.OnError(new ServerAccessException(access));
			};

			var apiAccess = new ApiAccess("user/hall/exchange/index", null, onSuccess, onError);

			AppMgrs.access.AccessSet(apiAccess);

			// Each pass yields null, waiting one frame while the request is in flight.
			while (connecting)
			{
				yield return null;
			}

			// A cancelled token suppresses the response value, but OnCompleted is still sent.
			if (!cancellationToken.IsCancellationRequested)
			{
				observer.OnNext(response);
			}
			observer.OnCompleted();
		}


		public IEnumerator GetResourceCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken,
			UserShopIndexResponse response)
		{
			var connecting = true;

			// The callback passed to the constructor clears connecting, which lets the wait loop
			// below finish; its argument is ignored.
			var resourceDownload = new ResourceDownLoad(_ =>
			{
				connecting = false;
			});

			// Keeps exchanges whose open window contains the current time, inclusive at both ends,
			// and maps each to its avatar item master row. Single throws if an exchange's item id
			// matches no row or more than one.
			var exchangeAvatarItems = Cache.mst.AvatarExchange
					.Where(e => e.Value.OpenDate <= AppDateTime.Now && e.Value.CloseDate >= AppDateTime.Now)
					.Select(e => Cache.mst.AvatarItem.Single(l => l.Value.AvatarItemID == e.Value.AvatarItemID).Value).ToList();
			// Idol items queue the costume icon. StageItem and every other category fall through
			// to the avatar item icon. Both image names are formatted from the avatar item id.
			exchangeAvatarItems.Foreach(e => {
						var avatarItem = Cache.mst.AvatarItem.Single(l => l.Value.AvatarItemID == e.AvatarItemID).Value;
						switch (e.Category)
						{
							// 着せ替え
							case (int)CATEGORY.StageItem:
							default:
								resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON], e.AvatarItemID));
								break;
							// アイドル
							case (int)CATEGORY.Idol:
								resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON], avatarItem.AvatarItemID));
								break;
						}
					});
			
			// モーションにエフェクトがある場合、エフェクトをダウンロードする。
			Cache.mst.AvatarMotion
				.Where(e => e.Value.EffectResourceId != 0)
				.Where(e => e.Value.MotionCategory == (int)MST_AVATAR_MOTION.MOTION_CATEGORY_MOTION || e.Value.MotionCategory == (int)MST_AVATAR_MOTION.MOTION_CATEGORY_SITUATION)
				.Where(e => e.Value.Situation != (int)MST_AVATAR_MOTION.SITUATION_NATURAL)
				.Where(e => e.Value.Situation != (int)MST_AVATAR_MOTION.SITUATION_FATIGUE)
				.Where(e => e.Value.Situation != (int)MST_AVATAR_MOTION.SITUATION_DAYDREAMING)
				.Select(e => e.Value.EffectResourceId)
				.Distinct()
				.Foreach(e => resourceDownload.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, e)));
			
			// サンプルのモーションにエフェクトがある場合、エフェクトをダウンロードする。
			Cache.mst.AvatarUnlock.Where(e => exchangeAvatarItems.Any(l => l.AvatarItemID == e.Value.AvatarItemId))
				.Select(e => Cache.mst.AvatarMotion.Single(l => l.Value.MotionID == e.Value.MotionId).Value)
				.Where(e => e.EffectResourceId != 0).Select(e => e.EffectResourceId).Distinct()
				.Foreach(e => resourceDownload.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, e)));
			
			// 表示中のアバターショーケース
			Cache.mst.GetOpenAvatarSampleList().Select(e => e.sampleId)
			.Foreach(e => resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_SAMPLE_BANNER], e)));

			// The dialog runs every download queued above. A failure is reported to the observer
			// as a ResourceDownloadException through OnError.
			FileManager.Instance.ShowResourceDownloadDialog(resourceDownload,
				APP_DEFINE.ACCESS.LOADER_TYPE.Download,
				null,
				() => observer.OnError(new ResourceDownloadException()));

			while (connecting)
			{
				yield return null;
			}

			// Uses the same cancellation rule as the index fetch: the value is suppressed, but
			// completion is still sent.
			if (!cancellationToken.IsCancellationRequested)
			{
				observer.OnNext(Unit.Default);
			}

			observer.OnCompleted();
		}
	}
}
