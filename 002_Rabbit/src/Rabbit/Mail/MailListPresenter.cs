/*
 * Shows a paged mail list, with back and next buttons and a "no mail" notice, driven by an
 * IMailListOutput and filled by an IMailObjectFactory. Per-mail handlers live in a separate
 * CompositeDisposable and are rebuilt on each update, while the other streams are tied to this
 * object's lifetime. After creation ends, the two navigation objects join the grid as its first
 * and last children. When the list is cleared they leave the grid again, so that destroying the
 * grid's children removes only mail items.
 */
using UnityEngine;
using System;
using UniRx;
using UniRx.Triggers;

namespace Rabbit.Mail
{
	/// <summary>
	/// お知らせ一覧の表示を管理する。
	/// </summary>
	public class MailListPresenter : MonoBehaviour
	{
		[SerializeField] private UILabel _lblLockCount;
		[SerializeField] private UILabel _lblNavigationBack;
		[SerializeField] private UILabel _lblNavigationNext;
		[SerializeField] private UILabel _lblNoMail;
		[SerializeField] private UILabel _lblNoMailShadow;
		[SerializeField] private GameObject _objNavigationBack;
		[SerializeField] private GameObject _objNavigationNext;
		[SerializeField] private GameObject _objNoMail;
		[SerializeField] private UIGrid _grid;
		[SerializeField] private UIScrollView _scrollView;
		private IMailListOutput _output;
		private IMailObjectFactory _factory;
		private readonly CompositeDisposable _disposables = new CompositeDisposable();
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="output">出力インターフェース</param>
		/// <param name="factory">お知らせのメッセージのファクトリー</param>
		public void Init(IMailListOutput output, IMailObjectFactory factory)
		{
			_lblNavigationBack.text = output.Back;
			_lblNavigationNext.text = output.Next;
			_lblNoMail.text = output.NoMail;
			_lblNoMailShadow.text = output.NoMail;
			_output = output;
			_factory = factory;
			_output.IsEmpty.Subscribe(_objNoMail.SetActive).AddTo(this);
			_output.HasBack.Subscribe(_objNavigationBack.SetActive).AddTo(this);
			_output.HasNext.Subscribe(_objNavigationNext.SetActive).AddTo(this);
			// お知らせメッセージのインスタンスが生成された時
			_output.OnUpdateAsObservable().Subscribe(_ => SubscribeMailContentAsObservable()).AddTo(this);
			// 前ページ移動ボタンが押された時
			_output.OnBackAsObservable().Subscribe().AddTo(this);
			// 次ページ移動ボタンが押された時
			_output.OnNextAsObservable().Subscribe().AddTo(this);
			// インスタンスが生成された時
			_factory.OnCreateAsObservable().Subscribe(e => e.SetParent(_grid.transform, false)).AddTo(this);
			// インスタンスの生成が終わった時
			_output.OnCreateFinishAsObservable().Subscribe(_ => {
				// Placing the navigation objects first and last among the grid's children makes
				// Reposition lay them out before and after the mail items.
				_objNavigationBack.transform.SetParent(_grid.transform, false);
				_objNavigationBack.transform.SetAsFirstSibling();
				_objNavigationNext.transform.SetParent(_grid.transform, false);
				_objNavigationNext.transform.SetAsLastSibling();
				_grid.Reposition();
				_scrollView.ResetPosition();
			}).AddTo(this);
			// インスタンスが削除された時
            _output.OnClearAsObservable().Subscribe(_ => {
				// The navigation objects are moved out first so that DestroyChildren does not
				// destroy them along with the mail items.
				_objNavigationNext.transform.SetParent(_grid.transform.parent, false);
				_objNavigationBack.transform.SetParent(_grid.transform.parent, false);
				_grid.transform.DestroyChildren();
			}).AddTo(this);
			// お知らせロック残数が更新された時
			_output.OnUpdateLockCountAsObservable().Subscribe(e => _lblLockCount.text = e).AddTo(this);
			// 現在設定されているタブをリロードする
			_output.OnReloadAsObservable().Subscribe().AddTo(this);
			// PresenterのゲームオブジェクトのOnDestroyが呼ばれた時
			this.OnDestroyAsObservable().Subscribe(_ => _disposables.Dispose()).AddTo(this);
		}

		private void SubscribeMailContentAsObservable()
		{
			// Clear disposes the handlers from the previous update, so they do not pile up when
			// updates repeat.
			_disposables.Clear();
			// 選択された時
			_output.OnSelectAsObservable().Subscribe(e => {
				// A non-empty second value takes precedence: it is shown in a message dialog and
				// no scene change happens.
				if (!string.IsNullOrEmpty(e.Item2)) {
					DialogManager.Show<MessageDialogController>().SetMessage(e.Item2);
				} else {
					// Otherwise the scene moves on, and the current SortOption and MstMailData are
					// passed along with three values from the tuple.
					AppMgrs.scene.Next(new MailMessagePanelDisplayOption(e.Item1, e.Item3, _output.SortOption, e.Item4, _output.MstMailData));
				}
			}).AddTo(_disposables);
			// ロックされるとき
			_output.OnLockAsObservable().Subscribe().AddTo(_disposables);
			// ロック解除されるとき
			_output.OnUnlockAsObservable().Subscribe().AddTo(_disposables);
			// これ以上ロックできないとき
			_output.OnCanNotLockAsObservable().Subscribe().AddTo(_disposables);
			// 開封による獲得を承認されるとき
			_output.OnConfirmUnlockAsObservable().Subscribe().AddTo(_disposables);
		}
	}
}
