/*
 * Serves mail list pages through an in-memory page cache and runs the bulk and lock requests that
 * must invalidate it. MailCache stores one page response with the sort option and offset that
 * fetched it. It can tell whether any of its mails has passed the deadline that applies to its
 * tab. MailRepository looks pages up by sort option and offset and returns a hit straight away;
 * otherwise it fetches, caches and emits the page. A cached page with an expired mail clears the
 * whole cache, and delete-all, accept-all, lock and unlock also clear it before sending.
 */
using UniRx;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rabbit.Mail {
	public class MailCache {
		readonly MailResponse _response;
		readonly SortOption _sortOption;
		readonly int _offset;

		public MailCache(
			MailResponse response,
			SortOption sortOption,
			int offset
		) {
			_response = response;
			_sortOption = sortOption;
			_offset = offset;
		}

		public MailResponse MailResponse {
			get { return _response; }
		}

		public SortOption SortOption {
			get { return _sortOption; }
		}

		public int Offset {
			get { return _offset; }
		}

		/// <summary>
		/// Unread tabs check the open deadline, read tabs the history deadline and the expired tab
		/// the deleting deadline. Any other tab type reports false, so such pages are never
		/// invalidated this way.
		/// </summary>
		public bool AnyExpiredMail(TAB_TYPE tabType) {
			var isExpired = false;
			switch (tabType) {
			case TAB_TYPE.UNREAD:
				isExpired = _response.MailDataList
											.Any(e => AppDateTime.IsPast(e.OpenDeadline));
				break;
			case TAB_TYPE.READ:
				isExpired = _response.MailDataList
											.Any(e => AppDateTime.IsPast(e.HistoryDeadline));
				break;
			case TAB_TYPE.EXPIERD:
				isExpired = _response.MailDataList
											.Any(e => AppDateTime.IsPast(e.DeletingDeadline));
				break;
			}
			return isExpired;
		}
	}

	public class MailRepository : IMailRepository {
		/// <summary>
		/// One entry per fetched page. Entries are added only by successful, uncancelled page
		/// fetches and removed only by Clear.
		/// </summary>
		readonly List<MailCache> _mailCacheList = new List<MailCache>();

		public IEnumerator GetMailTopResponseCoroutine(
			IObserver<MailResponse> observer,
			int offset,
			int limit,
			SortOption sortOption,
			CancellationToken cancellationToken) {
			// SingleOrDefault requires at most one entry with a given sort option and offset. A
			// hit that holds an expired mail drops every cached page, not just this one, and falls
			// through to a fresh request. A clean hit emits and completes without any request.
			var cache = _mailCacheList.Where(e => e.SortOption.Equals(sortOption))
																.SingleOrDefault(e => e.Offset == offset);
			if (cache != null && cache.AnyExpiredMail(sortOption.TabType)) {
				_mailCacheList.Clear();
			} else if (cache != null) {
				observer.OnNext(cache.MailResponse);
				observer.OnCompleted();
				yield break;
			}

			// mail_type sends the tab enum's integer value.
			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"offset", offset},
						{"limit", limit},
						{"mail_type", (int)sortOption.TabType}
				};

			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				// A cancelled fetch is neither cached nor emitted, but the coroutine still
				// completes.
				if (!cancellationToken.IsCancellationRequested) {
					var mailResponse = new MailResponse(response["action"]);
					_mailCacheList.Add(new MailCache(mailResponse, sortOption, offset));
					observer.OnNext(mailResponse);
				}
			});
			var onFail = new System.Action<Access>((_) => connecting = false);
			var apiAccess = new ApiAccess("user/mail/list/index", requestParams, onSuccess, onFail);

			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			while (connecting) {
				yield return null;
			}
			observer.OnCompleted();
		}

		/// <summary>
		/// Sends offset 0 and one page's limit with the tab type. The emitted response is not added
		/// to the cache, which was cleared above, so later page requests go to the server.
		/// </summary>
		public IEnumerator GetMailAllDeleteResponseCoroutine(
			IObserver<MailResponse> observer, 
			SortOption sortOption,
			CancellationToken cancellationToken) {
			// 一括削除を呼んだらキャッシュを削除する
			_mailCacheList.Clear();

			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"offset", 0},
						{"limit", MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE},
						{"mail_type", (int)sortOption.TabType}
				};

			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				if (!cancellationToken.IsCancellationRequested) {
					var mailResponse = new MailResponse(response["action"]);
					observer.OnNext(mailResponse);
				}
			});
			var onFail = new System.Action<Access>((_) => connecting = false);
			var apiAccess = new ApiAccess("user/mail/delete/all", requestParams, onSuccess, onFail);

			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			while (connecting) { 
				yield return null;
			}
			observer.OnCompleted();
		}

		/// <summary>
		/// Unlike delete-all, no mail_type is sent. The response is likewise emitted without being
		/// cached.
		/// </summary>
		public IEnumerator GetMailAllItemResponseCoroutine(
			IObserver<MailResponse> observer,
			CancellationToken cancellationToken) {
			// 一括受取を呼んだらキャッシュを削除する
			_mailCacheList.Clear();

			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"offset", 0},
						{"limit", MST_CONFING.MAIL_DISPLAY_COUNT_PER_PAGE},
				};

			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				if (!cancellationToken.IsCancellationRequested) {
					var mailResponse = new MailResponse(response["action"]);
					observer.OnNext(mailResponse);
				}
			});
			var onFail = new System.Action<Access>((_) => connecting = false);
			var apiAccess = new ApiAccess("user/mail/item/accept/all", requestParams, onSuccess, onFail);

			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			while (connecting) {
				yield return null;
			}
			observer.OnCompleted();
		}

		/// <summary>
		/// Same request as the message repository's lock call, but the page cache is cleared first
		/// so pages holding the old lock state are fetched again.
		/// </summary>
		public IEnumerator GetMailLockResponseCoroutine(
			IObserver<int> observer,
			MailData mailData,
			CancellationToken cancellationToken) {
			// キャッシュを削除する
			_mailCacheList.Clear();

			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"mail_unique_id", mailData.MailUniqueId},
						{"create_date", mailData.CreateDate.ToString("yyyy-MM-dd HH:mm:ss")}
				};

			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				if (!cancellationToken.IsCancellationRequested) {
					observer.OnNext((int)response["action"]["locked_mail_count"]);
				}
			});
			var onFail = new System.Action<Access>((Access _) => connecting = false);
			var apiAccess = new ApiAccess("user/mail/lock/one", requestParams, onSuccess, onFail);

			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			while (connecting) {
				yield return null;
			}
			observer.OnCompleted();
		}

		/// <summary>
		/// Clears the page cache before sending the unlock request, for the same reason as the lock
		/// call.
		/// </summary>
		public IEnumerator GetMailUnlockResponseCoroutine(
			IObserver<int> observer,
			MailData mailData,
			CancellationToken cancellationToken) {
		// キャッシュを削除する
		_mailCacheList.Clear();

			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"mail_unique_id", mailData.MailUniqueId},
						{"create_date", mailData.CreateDate.ToString("yyyy-MM-dd HH:mm:ss")}
				};

			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				if (!cancellationToken.IsCancellationRequested) {
					observer.OnNext((int)response["action"]["locked_mail_count"]);
				}
			});
			var onFail = new System.Action<Access>((Access _) => connecting = false);
			var apiAccess = new ApiAccess("user/mail/unlock/one", requestParams, onSuccess, onFail);

			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			while (connecting) {
				yield return null;
			}
			observer.OnCompleted();
		}
	}
}
