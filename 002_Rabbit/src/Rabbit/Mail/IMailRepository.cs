namespace Rabbit.Mail
{
    using System;
    using System.Collections;
    using UniRx;

    /// <summary>
    /// メール一覧のRepositoryのインターフェース.
    /// </summary>
    public interface IMailRepository
    {
        /// <summary>
        /// ページ単位でメールの取得
        /// </summary>
        /// <returns>The GetResponse.</returns>
        /// <param name="observer">Observer.</param>
        /// <param name="responseReact">React.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="limit">Limit.</param>
        System.Collections.IEnumerator GetMailTopResponseCoroutine(IObserver<MailResponse> observer,  int offset, int limit, SortOption sortOption, CancellationToken cancellationToken);

        /// <summary>
        /// 期限切れメールのみ一括削除
        /// </summary>
        /// <returns>The GetResponse.</returns>
        /// <param name="observer">Observer.</param>
        /// <param name="sortOption">並び替え順</param>
        System.Collections.IEnumerator GetMailAllDeleteResponseCoroutine(IObserver<MailResponse> observer, SortOption sortOption, CancellationToken cancellationToken);

        /// <summary>
        /// アイテム一括受け取り
        /// </summary>
        /// <returns>The GetResponse.</returns>
        /// <param name="observer">Observer.</param>
        System.Collections.IEnumerator GetMailAllItemResponseCoroutine(IObserver<MailResponse> observer, CancellationToken cancellationToken);

        /// <summary>
        /// メールのロック
        /// </summary>
        /// <returns>The GetResponse.</returns>
        /// <param name="observer">Observer.</param>
        System.Collections.IEnumerator GetMailLockResponseCoroutine(IObserver<int> observer, MailData mailData, CancellationToken cancellationToken);

        /// <summary>
        /// メールのロック解除
        /// </summary>
        /// <returns>The GetResponse.</returns>
        /// <param name="observer">Observer.</param>
        System.Collections.IEnumerator GetMailUnlockResponseCoroutine(IObserver<int> observer, MailData mailData, CancellationToken cancellationToken);
    }
}
