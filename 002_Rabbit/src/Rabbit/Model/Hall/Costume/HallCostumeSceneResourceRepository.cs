/*
 * Runs as a coroutine that queues every image and asset bundle the costume screen needs, shows the
 * download dialog, then waits for it to finish. The queued resources are idol icons, released idol
 * avatar bundles and their costume icons, effect bundles for the user's motions and for animation
 * motions, and motion images for items the user owns. The observer gets one OnNext then
 * OnCompleted once the downloader's callback clears the connecting flag. A download error goes to
 * OnError through the dialog's failure callback.
 */
using System;
using System.Linq;
using System.Collections;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.Costume
{
	public class HallCostumeSceneResourceRepository : IHallCostumeSceneResourceRepository
	{
		public IEnumerator DownloadResourceCorouine(IObserver<Unit> observer, HallBackstageGetCostumeResponse response)
		{
			var connecting = true;
			// The callback clears this flag, and the wait loop below checks it every frame.
			var downloader = new ResourceDownLoad(accessKeeper => { connecting = false; });

			// アイドルのアイコン.
			// Monst取り出し.
			Cache.mst.AvatarItem
				.Where(e => e.Value.Category == (int)CATEGORY.Idol)
				.Select(e => e.Value.CharaProfileID)
				.Distinct()
				.Foreach(e =>
				{
					var path = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_IDOL_ICON], e);
					downloader.AddImage(path);
				});

			// Monst取り出し. 着るアバターのアセットバンドル.
			Cache.mst.AvatarItem.Where(e => e.Value.Category == (int)CATEGORY.Idol)
				.Where(e => e.Value.ReleaseDate <= AppDateTime.Now)
				.Select(e => e.Value.AvatarItemID)
				.Foreach(e =>
				{
					var bundle = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, e);
					var icon = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON], e); // 衣装アイコン.
					downloader.AddUnityAsset(bundle);
					downloader.AddImage(icon);
				});

			// Monst取り出し. ユーザーが持っている装備品に紐づく「モーション」を表示するアバターのエフェクト Assetbundle.
			response.UserAvatarItemInfo.SelectMany(e => e.MotionList).Select(e => Cache.mst.AvatarMotion[e].EffectResourceId).Where(
				e => e != 0).Distinct().Foreach(e =>
				{
					var bundle = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, e);
					downloader.AddUnityAsset(bundle);
				});
			// Monst取り出し. 演出用Assetbundle.
			Cache.mst.AvatarMotion
				.Where(e => e.Value.MotionCategory == (int)ACCESS_AVATAR_MOTION_CATEGORY.AVATAR_ANIMATION).Where(
					e => e.Value.Situation != (int)ACCESS_AVATAR_MOTION_SITUATION.AVATAR_CHARA_LET_ME_DO_IT &&
					     e.Value.Situation != (int)ACCESS_AVATAR_MOTION_SITUATION.AVATAR_CHARA_AVATAR_ENTRANCE &&
					     e.Value.Situation != (int)ACCESS_AVATAR_MOTION_SITUATION.AVATAR_CHARA_ASSIST_ATTACK)
				.Select(e => e.Value.EffectResourceId)
				.Where(e => e != 0)
				.Distinct()
				.Foreach(e =>
				{
					var bundle = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, e);
					downloader.AddUnityAsset(bundle);
				});


			// アバターモーション画像
			Cache.mst.AvatarUnlock
				.Where(e => response.UserAvatarItemInfo.Any(l => l.AvatarItemID == e.Value.AvatarItemId))
				.Foreach(e =>
				{
					var path = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_MOTION], e.Value.MotionId, e.Value.AvatarItemId);
					downloader.AddImage(path);
				});


			FileManager.Instance.ShowResourceDownloadDialog(downloader, APP_DEFINE.ACCESS.LOADER_TYPE.Download, null, () => { observer.OnError(new ResourceDownloadException()); });

			// Yields one frame at a time, so the caller's coroutine runner must keep stepping this
			// until the download ends.
			while (connecting)
			{
				yield return null;
			}

			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}
	}
}
