namespace Rabbit.Mail
{
    using System;
    using System.Collections;
    using UniRx;

    /// <summary>
    /// メール本文のRepositoryのインターフェース.
    /// </summary>
    public interface IMailMessageRepository
    {
        /// <summary>
        /// Deletes a single mail. Unit is emitted on success. The observer comes first, then
        /// mailData, then the token.
        /// </summary>
        System.Collections.IEnumerator GetMailOneDeleteResponseCoroutine(IObserver<Unit> observer,
            MailData mailData,
            CancellationToken cancellationToken);


        /// <summary>
        /// 開封API.
        /// </summary>
        /// <returns>The oneGetResponse coroutine.</returns>
        /// <param name="observer">Observer.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="mailData">メールデータ.</param>
        System.Collections.IEnumerator GetMailReadResponseCoroutine(IObserver<AppData> observer, MailData mailData, CancellationToken cancellationToken);

        /// <summary>
        /// ロックAPI.
        /// </summary>
        /// <returns>The oneGetResponse coroutine.</returns>
        /// <param name="observer">Observer.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="mailData">メールデータ.</param>
        System.Collections.IEnumerator GetMailLockResponseCoroutine(IObserver<int> observer, MailData mailData, CancellationToken cancellationToken);

        /// <summary>
        /// ロック解除API.
        /// </summary>
        /// <returns>The oneGetResponse coroutine.</returns>
        /// <param name="observer">Observer.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="mailData">メールデータ.</param>
        System.Collections.IEnumerator GetMailUnlockResponseCoroutine(IObserver<int> observer, MailData mailData, CancellationToken cancellationToken);
    }
}
