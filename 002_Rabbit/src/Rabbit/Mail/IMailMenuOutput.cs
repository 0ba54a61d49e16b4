namespace Rabbit.Mail
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// メールメニューのインターフェース.
    /// </summary>
    public interface IMailMenuOutput
    {
        /// <summary>
        /// 「すべて受け取る」テキスト.
        /// </summary>
        string AllAccept { get; }

        /// <summary>
        /// 「すべて削除」テキスト.
        /// </summary>
        string AllDelete { get; }

        /// <summary>
        /// 「受信メール」テキスト.
        /// </summary>
        string FilterReceived { get; }

        /// <summary>
        /// 「未開封のお知らせ」テキスト.
        /// </summary>
        string TabUnread { get; }

        /// <summary>
        /// 「開封済みのお知らせ」テキスト.
        /// </summary>
        string TabRead { get; }

        /// <summary>
        /// 「期限切れのお知らせ」テキスト.
        /// </summary>
        string TabExpired { get; }

        /// <summary>
        /// タブの期限切れ表示
        /// </summary>
        IReadOnlyReactiveProperty<bool> HasExpired { get; }

        /// <summary>
        /// 「すべて受け取る」押下可能か.
        /// </summary>
        IReadOnlyReactiveProperty<bool> CanReadAll { get; }

        /// <summary>
        /// 「すべて削除」押下可能か.
        /// </summary>
        IReadOnlyReactiveProperty<bool> CanDeleteAll { get; }

        /// <summary>
        /// 「すべて受け取る」ボタンの表示
        /// </summary>
        IReadOnlyReactiveProperty<bool> ReadAllButtonActive { get; }

        /// <summary>
        /// 「すべて削除ボタン」の表示
        /// </summary>
        IReadOnlyReactiveProperty<bool> DeleteAllButtonActive { get; }
       
        /// <summary>
        /// 現在表示中タブの種類
        /// </summary>
        IReadOnlyReactiveProperty<TAB_TYPE> TabType { get; }

        /// <summary>
        /// ソート方法の状態
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsDesc { get; }

        /// <summary>
        /// 「すべて受け取る」が押された時.
        /// </summary>
        IObservable<Unit> OnReadAllAsObservable();

        /// <summary>
        /// 「すべて削除」が押された時.
        /// </summary>
        IObservable<Unit> OnDeleteAllAsObservable();

        /// <summary>
        /// 未開封のお知らせタブが押された時.
        /// </summary>
        IObservable<Unit> OnSelectUnreadAsObservable();

        /// <summary>
        /// 開封済みのお知らせタブが押された時.
        /// </summary>
        IObservable<Unit> OnSelectReadAsObservable();

        /// <summary>
        /// 期限切れのお知らせタブが押された時.
        /// </summary>
        IObservable<Unit> OnSelectDeletedAsObservable();

        /// <summary>
        /// ソートボタンが押された時.
        /// </summary>
        IObservable<Unit> OnSortAsObservable();

        /// <summary>
        /// 削除確認画面を開いた時のトリガー
        /// </summary>
        IObservable<Unit> OnDeleteOpenAsObservable();
    }
}
