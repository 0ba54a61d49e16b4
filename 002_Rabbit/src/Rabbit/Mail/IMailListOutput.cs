namespace Rabbit.Mail
{
	using System;
	using UniRx;

	/// <summary>
	/// メール一覧のインターフェース.
	/// </summary>
	public interface IMailListOutput
	{
		/// <summary>
		/// メールがあるか
		/// </summary>
		IReadOnlyReactiveProperty<bool> IsEmpty { get; }

		/// <summary>
		/// 「次ページ」があるか.
		/// </summary>
		IReadOnlyReactiveProperty<bool> HasNext { get; }

		/// <summary>
		/// 「前ページ」があるか.
		/// </summary>
		IReadOnlyReactiveProperty<bool> HasBack { get; }

		/// <summary>
		/// ソートオプション
		/// </summary>
		SortOption SortOption { get; }

		/// <summary>
		/// お知らせマスターデータ
		/// </summary>
		AppData MstMailData { get; }

		/// <summary>
		/// 「前ページ」テキスト.
		/// </summary>
		string Back { get; }

		/// <summary>
		/// 「次ページ」テキスト.
		/// </summary>
		string Next { get; }

		/// <summary>
		/// メール0件表示
		/// </summary>
		string NoMail { get; }

		/// <summary>
		/// メールの取得成功時の処理
		/// </summary>
		IObservable<Unit> OnUpdateAsObservable();

		/// <summary>
		/// メールの詳細表示
		/// </summary>
		IObservable<Tuple<MailData, string, int,bool>> OnSelectAsObservable();

		/// <summary>
		/// ロック処理
		/// </summary>
		IObservable<Unit> OnLockAsObservable();

		/// <summary>
		/// ロック解除処理
		/// </summary>
		IObservable<Unit> OnUnlockAsObservable();

		/// <summary>
		/// ロック不可処理
		/// </summary>
		IObservable<Unit> OnCanNotLockAsObservable();

		/// <summary>
		/// ロック解除確認処理
		/// </summary>
		IObservable<Unit> OnConfirmUnlockAsObservable();

		/// <summary>
		/// ロック数更新処理
		/// </summary>
		IObservable<string> OnUpdateLockCountAsObservable();

		/// <summary>
		/// メール生成完了時
		/// </summary>
		IObservable<Unit> OnCreateFinishAsObservable();

		/// <summary>
		/// Clear処理
		/// </summary>
		IObservable<Unit> OnClearAsObservable();

		/// <summary>
		/// 「前ページ」が押された時.
		/// </summary>
		IObservable<Unit> OnBackAsObservable();

		/// <summary>
		/// 「次ページ」が押された時.
		/// </summary>
		IObservable<Unit> OnNextAsObservable();

		/// <summary>
		/// 再取得処理
		/// </summary>
		IObservable<Unit> OnReloadAsObservable();
	}
}
