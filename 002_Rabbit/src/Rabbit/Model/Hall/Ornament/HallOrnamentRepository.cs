/*
 * Two coroutines report to an IObserver. One calls the ornament fetch API and turns the reply into
 * a UserOrnamentIndexResponse, and the other downloads icons for the items in that reply. Each
 * waits with a yield-null loop until a callback clears its local flag, so a coroutine runner must
 * step it every frame. A cancelled token only stops OnNext from being sent.
 */
using System.Collections;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.Ornament {
	public class HallOrnamentRepository : IHallOrnamentRepository {
		public HallOrnamentRepository() {}

		public IEnumerator GetResponseCoroutine(IObserver<UserOrnamentIndexResponse> observer, CancellationToken cancellationToken) {
			var connecting = true;
			UserOrnamentIndexResponse response = null;
			var apiAccess = new ApiAccess(
				"user/hall/backstage/get_ornament",
				null,
				(_, r) => {
					connecting = false;
					response = new UserOrnamentIndexResponse(r);
				}
			);
			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

			// The loop yields one frame at a time until the API callback sets connecting to false
			// and stores the parsed response.
			while (connecting) {
				yield return null;
			}
			// When the token is cancelled the response is dropped, but OnCompleted is still sent
			// so subscribers finish.
			if (cancellationToken.IsCancellationRequested == false) {
				observer.OnNext(response);
			}

			observer.OnCompleted();
		}

		public IEnumerator GetResourceCoroutine(IObserver<Unit> observer,
		                                        CancellationToken cancellationToken,
		                                        UserOrnamentIndexResponse response) {
			var connecting = true;
			var resourceDownload = new ResourceDownLoad(_ => connecting = false);
			// Idol items are skipped, and one icon is queued for each other entry in response
			// order.
			response.UserAvatarItems.Where(e => e.Category != CATEGORY.Idol).Foreach(e => {
				resourceDownload.AddImage(
					string.Format(
						APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON],
						e.AvatarItemID)
				);
			});
			var isCancel = false;
			// The cancel callback sends OnError and sets isCancel, so the code after the loop
			// sends nothing more once the error is out.
			FileManager.Instance.ShowResourceDownloadDialog(
				resourceDownload,
				APP_DEFINE.ACCESS.LOADER_TYPE.Download,
				null,
				() => {
					observer.OnError(new ResourceDownloadException());
					isCancel = true;
					connecting = false;
				}
			);

			while (connecting) {
				yield return null;
			}
			if (isCancel == false) {
				if (cancellationToken.IsCancellationRequested == false) {
					observer.OnNext(Unit.Default);
				}

				observer.OnCompleted();
			}
		}
	}
}
