/*
 * Fetches the hall top data from the server, then queues and downloads every asset that data
 * needs. GetResponseCoroutine sends the request and polls a local flag that the API callbacks
 * clear, then emits the parsed UserHallTopIndexResponse and completes. GetResourceCoroutine takes
 * that response and builds one ResourceDownLoad list from several sources: owned avatar items and
 * their motion effects, master motion data, listed music, character images and friend icons. It
 * passes the list to the download dialog. The second coroutine needs the first one's result,
 * because its whole list comes from that response and the master cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class HallTopRepository : IHallTopRepository
	{
		public HallTopRepository()
		{
		}

		/// <summary>
		/// Yields once per frame until a callback clears connecting, so whatever runs this
		/// coroutine has to keep stepping it.
		/// </summary>
		public IEnumerator GetResponseCoroutine(UniRx.IObserver<UserHallTopIndexResponse> observer, UniRx.CancellationToken cancellationToken)
		{
			// ユーザーホーム画面取得
			var connecting = true;
			UserHallTopIndexResponse response = null;
			var onSuccess = new Action<ServerAccess, AppData>((_, appData) =>
			{
				connecting = false;
				// The response is parsed even after cancellation; cancellation only stops OnNext.
				response = new UserHallTopIndexResponse(appData);
				if (cancellationToken.IsCancellationRequested == false)
				{
					observer.OnNext(response);
				}
			});
			var onError = new Action<Access>(access =>
			{
				observer.OnError(new ServerAccessException(access));
				connecting = false;
			});
			var apiAccess = new ApiAccess("user/hall/top/index", null, onSuccess, onError);
			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
			while (connecting)
			{
				yield return null;
			}
			observer.OnCompleted();
		}
		
		public IEnumerator GetResourceCoroutine(UniRx.IObserver<UniRx.Unit> observer, UniRx.CancellationToken cancelltionToken, UserHallTopIndexResponse response)
		{
			// 必要なアセットバンドルをリスト化してファイルチェックを行いダウンロードが必要なファイルのみダウンロードを行う
			var connecting = true;
			// ダウンロードクラスの生成
			var resourceDownload = new ResourceDownLoad(_ => connecting = false);
			// アバターアイテムのロールを取得
			response.UserAvatarItemInfoResponse
				.Select(e => e.AvatarItemID)
				.Distinct()
				.Foreach(e => { resourceDownload.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, e)); });
			// 所持しているアバターアイテムのモーションに紐付いているエフェクトを取得
			// 所持してるアバターアイテムが複数持っていた場合、同じエフェクトが複数あるはず。そこは重複削除
			response.UserAvatarItemInfoResponse
				.SelectMany(e => e.MotionList)
				.Select(e => Cache.mst.AvatarMotion[e].EffectResourceId)
				.Where(e => e != 0)
				.Distinct()
				.Foreach(e => { resourceDownload.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, e)); });
			// Also queues effects from every master motion with MotionCategory 1 and a Situation
			// other than 13, 14 or 15, whether or not the user owns the item. Effect id 0 is
			// skipped.
			Cache.mst.AvatarMotion
				.Where(e => e.Value.MotionCategory == 1
					&&e.Value.Situation != 13
					&&e.Value.Situation != 14
					&&e.Value.Situation != 15)
				.Select(e => e.Value.EffectResourceId)
				.Where(e => e != 0)
				.Distinct()
				.Foreach(e => { resourceDownload.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, e)); });
			// 取得したアバターアイテムのJSONファイルからダウンロードが必要な画像リソースを取得する
			// アバターアイテムID
			Cache.mst.AvatarItem
				.Where(e => response.UserAvatarItemInfoResponse.Any(l => l.AvatarItemID == e.Value.AvatarItemID))
				.Where(e => e.Value.Category != 1)
				.Select(e => new
				{
					category = e.Value.Category,
					avatarItemId = e.Value.AvatarItemID,
					motionFlg = e.Value.MotionFlg
				})
				.Foreach(e =>
				{
					// Each owned item outside category 1 adds one icon image named by its avatar
					// item id.
					resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON], e.avatarItemId));
	            });
			// アイドルID
			Cache.mst.AvatarItem
				.Where(e => response.UserAvatarItemInfoResponse.Any(l => l.AvatarItemID == e.Value.AvatarItemID))
				.Where(e => e.Value.Category == 1)
				.Select(e => e.Value.CharaProfileID)
				.Distinct()
				.Foreach(e =>
				{
					// Owned category-1 items add their CharaProfileID instead, deduplicated, so
					// two owned items with the same profile queue one icon.
					resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_IDOL_ICON], e));
	            });
			// 楽曲生成クラスからダウンロードが必要な画像リソースとサウンドファイルを取得する
			// 楽曲ID
			Cache.mst.music
				.Where(e => response.MusicList.Contains(e.Value.music_id))
				.Foreach(e =>
				{
					// For each music id listed in the response, the jacket image and both the
					// short and the full MP3 are queued.
					resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.JACKET], e.Value.music_id));
					resourceDownload.AddAudioClip(e.Value.GetShortMp3FileName(), true);
					resourceDownload.AddAudioClip(e.Value.GetMp3FileName(), true);
				});
			// 叫び声とレベルアップの画像を取得する
			Cache.mst.AvatarItem
				.Where(e => response.UserAvatarItemInfoResponse.Any(l => l.AvatarItemID == e.Value.AvatarItemID))
				.Where(e => e.Value.Category == 1)
				.Select(e => e.Value.CharaProfileID)
				.Distinct()
				.Foreach(e =>
				{
					// 叫び声(ホーム画面で使用)
					resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_YELL], e));
					// レベルアップ画面で使用
					resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_LV_UP], e));
	            });
			// 空スロット背景画像
			resourceDownload.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_SLOT_EMPTY]));
			// リソースのリストから重複を消し済みのダウンロードが必要なアセットバンドルをダウンロード
			// もしくは既にダウンロード済みならファイルを探しにいきファイルを複合化し使用可能な状態にする。
			// もしも複合化に失敗した場合は再度ダウンロードを行う。
			response.FriendListResponse.Foreach(e => resourceDownload.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, e.MainCenterCharaId));
			// Runs the queued list through the download dialog and passes only a failure callback,
			// which reports ResourceDownloadException. Success shows up through the
			// ResourceDownLoad constructor callback, which clears connecting.
			FileManager.Instance.ShowResourceDownloadDialog(resourceDownload, APP_DEFINE.ACCESS.LOADER_TYPE.Download, null , () =>
			{
				observer.OnError(new ResourceDownloadException());
			});
			while (connecting)
			{
				yield return null;
			}
			// Cancellation stops only OnNext; OnCompleted still fires after the download finishes.
			if (cancelltionToken.IsCancellationRequested == false)
			{
				observer.OnNext(UniRx.Unit.Default);
			}
			observer.OnCompleted();
		}
	}
}
