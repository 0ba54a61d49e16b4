namespace Rabbit.Mail
{
    using System;
    using UniRx;

    /// <summary>
    /// メールメニューのインターフェース.
    /// </summary>
    public interface IMailMenuInput
    {
        /// <summary>
        /// すべて受け取るボタンの押下
        /// </summary>
        IObservable<Unit> OnReadAllAsObservable();

        /// <summary>
        /// すべて削除ボタンの押下
        /// </summary>
        IObservable<Unit> OnDeleteAllAsObservable();

        /// <summary>
        /// 未開封タブが押された時.
        /// </summary>
        IObservable<Unit> OnSelectUnreadAsObservable();

        /// <summary>
        /// 開封済みタブが押された時.
        /// </summary>
        IObservable<Unit> OnSelectReadAsObservable();

        /// <summary>
        /// 期限切れタブが押された時.
        /// </summary>
        IObservable<Unit> OnSelectDeletedAsObservable();

        /// <summary>
        /// ソートボタンが押された時.
        /// </summary>
        IObservable<Unit> OnSortAsObservable();

        /// <summary>
        /// 削除確認画面を開いているか
        /// </summary>
        IObservable<Boolean> OnDeleteOpenAsObservable();
    }
}
