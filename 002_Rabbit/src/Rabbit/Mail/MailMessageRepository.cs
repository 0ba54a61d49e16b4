/*
 * Sends single-mail requests (delete, read, lock, unlock) as coroutines that report to a UniRx
 * observer. Each request identifies the mail by its unique id and its creation date formatted as
 * "yyyy-MM-dd HH:mm:ss". It queues the request on the shared access manager, then yields once per
 * frame until the success or failure callback clears the local connecting flag. OnCompleted is
 * always sent at the end. OnNext is sent only on success and only if the token was not cancelled,
 * so a failed or cancelled request completes without a value.
 */
using UniRx;
using System.Collections;
using System.Collections.Generic;

namespace Rabbit.Mail {
	public class MailMessageRepository : IMailMessageRepository {
		public IEnumerator GetMailOneDeleteResponseCoroutine(
			IObserver<Unit> observer, 
			MailData mailData,
			CancellationToken cancellationToken) {
			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"mail_unique_id", mailData.MailUniqueId},
						{"create_date", mailData.CreateDate.ToString("yyyy-MM-dd HH:mm:ss")}
				};

			// Captured by both callbacks. The loop below waits on it, so each handler must clear
			// it or the coroutine never ends.
			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				if (!cancellationToken.IsCancellationRequested) {
					observer.OnNext(Unit.Default);
				}
			});
			var onFail = new System.Action<Access>((Access _) => connecting = false);
			var apiAccess = new ApiAccess("user/mail/delete/one", requestParams, onSuccess, onFail);

			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			while (connecting) {
				yield return null;
			}
			// Reached after success and failure alike; callers that need the outcome must check
			// whether OnNext arrived.
			observer.OnCompleted();
		}

		public IEnumerator GetMailReadResponseCoroutine(
			IObserver<AppData> observer,
			MailData mailData,
			CancellationToken cancellationToken) {
			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"mail_unique_id", mailData.MailUniqueId},
						{"create_date", mailData.CreateDate.ToString("yyyy-MM-dd HH:mm:ss")}
				};

			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				if (!cancellationToken.IsCancellationRequested) {
					// A response without message_list sends null rather than skipping OnNext, so
					// the caller still gets one value on success.
					if (response["action"].ContainsKey("message_list")) {
						observer.OnNext(response["action"]["message_list"]);
					} else {
						observer.OnNext(null);
					}
				}
			});
			var onFail = new System.Action<Access>((_) => connecting = false);
			var apiAccess = new ApiAccess("user/mail/read/one", requestParams, onSuccess, onFail);

			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			while (connecting) {
				yield return null;
			}
			observer.OnCompleted();
		}

		public IEnumerator GetMailLockResponseCoroutine(
			IObserver<int> observer,
			MailData mailData,
			CancellationToken cancellationToken) {
			IDictionary<object, object> requestParams;
			requestParams = new Dictionary<object, object> {
						{"mail_unique_id", mailData.MailUniqueId},
						{"create_date", mailData.CreateDate.ToString("yyyy-MM-dd HH:mm:ss")}
				};

			var connecting = true;
			var onSuccess = new System.Action<ServerAccess, AppData>((ServerAccess _, AppData response) => {
				connecting = false;
				if (!cancellationToken.IsCancellationRequested) {
					// Sends the locked_mail_count integer from the response's action node.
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
		/// Same flow as the lock request, sent to the unlock endpoint and returning the same count
		/// field.
		/// </summary>
		public IEnumerator GetMailUnlockResponseCoroutine(
			IObserver<int> observer,
			MailData mailData,
			CancellationToken cancellationToken) {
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
