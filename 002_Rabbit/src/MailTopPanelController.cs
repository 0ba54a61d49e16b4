/*
 * Lists the user's mail 20 per page, with back and next rows, an unread/total counter, and
 * accept-all and delete-all buttons. Every request goes through ApiAccessFrom, which records its
 * kind in mailApiType and sends the current offset with a limit of 20. ApiSuccess caches the
 * counts, shows any message_list result, branches on the kind and rebuilds the list. Buttons are
 * locked with isProcess and ProcessIncrement. Success, and the accept and delete error and cancel
 * callbacks, call ProcessDecrement. page and offset are kept as offset = page * 20.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class MailTopPanelController : PanelController {

	public GameObject mailParent;		// メールリストのオブジェクトを入れるGameObject

	public UIGrid mailList;				// メールリストを入れるオブジェクト
	public GameObject nonTexture;		// メールが空だった場合に出る「メールがありません」テクスチャ

	public UILabel lblReadCount;		// 未読、全件数カウント

	#region メール削除、メール受領のボタンシェーダー部分のカラーオブジェクト
	/// <summary>
	/// メール削除、メール受領のボタンシェーダー部分のカラーオブジェクト
	/// </summary>
	public GameObject objDeleteShadow;	// 削除ボタンシェーダー部
	public GameObject objAcceptShadow;	// 一括受取ボタンシェーダー部
	#endregion

	/// <summary>
	/// メール削除、メール受領ボタンのラベル
	/// </summary>
	public UILabel lblAllDelete;		// 削除ボタン表示ラベル
	public UILabel lblAllAccept;		// メール受領ボタン表示ラベル

	public UILabel lblNoFriend;			// メールがありません表示ラベル
	public UILabel lblNoFriendShadow;	// メールがありません表示ラベルのシェーダー部分

	public UIScrollView scrollView;

	// メール件数
	// ページング処理やメール一括操作によって一時的に差異が出る場合があるので、API通信から供給される値をキャッシュしておく。
	int mailAllCount = 0;	// 全メール件数
	int mailUnreadCount = 0;// 未読メール件数

	int page = 0;	// 現在の閲覧ページ
	int offset = 0;	// 現在の閲覧ページのオフセット
	/// <summary>
	/// This value is also sent to the server as the request limit.
	/// </summary>
	const int PAGE_MAX_MAIL_COUNT = 20;	// 1ページが持てるメールの最大件数

	MAIL_API_TYPE mailApiType;
	private enum MAIL_API_TYPE: int {
		TOP_LIST = 0,	// メール一覧ページ表示
		ALL_GET,		// 一括受領
		ALL_DELETE,		// 一括削除
	}

	protected override void ViewActionPrep () {

		// ボタンラベルをセット
		UtilComponent.SetLabel(lblAllDelete, MST_MESSAGE.MAIL.ALL_DELETE);
		UtilComponent.SetLabel(lblAllAccept, MST_MESSAGE.MAIL.ALL_ACCEPT);
		UtilComponent.SetLabel(lblNoFriend, MST_MESSAGE.MAIL.NO_MAIL_TEXT);
		UtilComponent.SetLabel(lblNoFriendShadow, MST_MESSAGE.MAIL.NO_MAIL_TEXT);

		/* アセット読み込み */
		PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MAIL_ALL_GET_BANNER]);
		// The first load requests offset 0.
		ApiAccessFrom("user/mail/list/index", MAIL_API_TYPE.TOP_LIST, ApiErrorViewApper);
	}

	#region API通信メソッド

	/// <summary>
	/// 指定したAPIを呼び出す
	/// </summary>
	/// <param name="apiName">API名</param>
	/// <param name="onError">エラー時のコールバック</param>
	void ApiAccessFrom(string apiName, MAIL_API_TYPE mailApiType, Action<Access> onError = null) {
		// API種別を覚えていおく
		this.mailApiType = mailApiType;

		// 現在の表示ページ最大件数
		var mailMaxCount	= PAGE_MAX_MAIL_COUNT;

		// 向こうからのレスポンスのメールが1件も無かった場合は、現在の状態を見ててページをめくる
		if(MAIL_API_TYPE.ALL_DELETE.Equals(this.mailApiType) && mailUnreadCount <= offset){
			// 現在のページ
			page = mailUnreadCount / mailMaxCount;

			// 受信メールが最大件数の倍数の時は、ページ最大件数の計算を見てからマイナスしていく
			if(mailUnreadCount % mailMaxCount == 0 && 0 < page){
				// The first page is never stepped back past, so the offset stays at 0 or above.
				page = page - 1;
			}

			// オフセット
			offset  = page * mailMaxCount;
		}

		// For a delete-all, when the unread count no longer reaches the current offset, the page
		// is recomputed as unread / 20. It steps back one when unread is an exact non-zero
		// multiple of 20, and the offset then follows the page. For example, unread 40 at offset
		// 40 gives page 2, then page 1, offset 20. Unread 35 at offset 40 gives page 1, offset 20.
		var parameter = new Dictionary<object, object>() {
			{"offset", offset},
			{"limit", mailMaxCount},
		};

		// ApiSuccess matches the success callback signature directly.
		var accessAction = new ApiAccess(apiName, parameter,
			ApiSuccess,
			onError);

		AppMgrs.access.AccessSet(accessAction, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// API呼び出し成功
	/// </summary>
	void ApiSuccess(Access access, AppData resultData){
		// "action" holds mail_list plus the optional counts and message_list.
		var appData = resultData["action"];
		var mailList = appData["mail_list"];

		// コールバックアクションを一応生成
		Action cb = null;

		// メール件数があるのでキャッシュしておく
		if(appData.ContainsKey("mail_all_count")){
			// Counts are overwritten only when present, so a response without them keeps the
			// previous values.
			mailAllCount = (int)appData["mail_all_count"];
		}
		if(appData.ContainsKey("mail_unread_count")){
			mailUnreadCount = (int)appData["mail_unread_count"];
		}

		// アイテム受領時の、アイテム購入結果モーダル(カードが何枚　みたいなやつ)
		AppData getItemData = null;

		// アイテム受領時の、アイテム購入完了のモーダルを出すのに使うデータを格納しておく
		if(appData.ContainsKey("message_list")){
			getItemData = appData["message_list"];
			// A non-empty message list opens the completion dialog with its array; an empty one
			// shows the MAIL_ALL_TEXT_RECEPTION message instead.
			if(0 < getItemData.Count){
				MailItemGetCompleteModal(getItemData.GetArray());
			//一個もなかった場合を考慮して、メールはありませんを用意しておく。
			}else{
				DialogManager.Show<MessageDialogController>(false)
							.SetMessage(MST_MESSAGE.MAIL.MAIL_ALL_TEXT_RECEPTION);
			}
		}

		switch(mailApiType){
			case MAIL_API_TYPE.TOP_LIST:		// メール一覧ページ表示
				// On the first load (despleyed false) the callback is ViewPreped; on later loads
				// it is ViewDidApper.
				if(!despleyed)
					cb = ViewPreped;
				else
					cb = ViewDidApper;
				break;
			case MAIL_API_TYPE.ALL_GET:			// 一括受領
				// An accept-all response with an empty message list starts a fresh list request
				// and returns before rebuilding. That second response then releases the lock.
				// Otherwise unread is set to 0 locally, so the accept shadow turns on.
				if(getItemData != null && 0 == getItemData.Count){
					// 向こうからのレスポンスのメールが1件も無かった場合は、APIを再通信
					ApiAccessFrom("user/mail/list/index", MAIL_API_TYPE.TOP_LIST);
					return;
				}else{
					// ユーザーが未読メールを持っていた場合はボタンを殺す
					mailUnreadCount = 0;
				}
				break;
			case MAIL_API_TYPE.ALL_DELETE:		// 一括削除
				// After delete-all, page goes back to 0 only when no mail remains, and offset is
				// always reset to 0.
				if(mailAllCount <= 0) {
					page = 0;
				}
				offset = 0;
				break;
		}

		// メールアイテムを生成する
		CreateMailList(mailList, cb);

		// 通信前に進行度を0から1にカウントアップしていた場合に、通信終了後に1から0へ戻す迎え進行度のカウンターを戻す動作
		// 通信が一切成立しなかった場合などは、コールバックが返ってこないので、前のボタンロックを解除するために、エラー発生時でも進行度を0にする必要がある
		if(isProcess){
			// The lock taken by a button is released only after the list is rebuilt.
			ProcessDecrement();
		}

		// 削除後にスクロールが出来なくなる場合があるため、
		// 必ず１フレームだけ遅らせてスクロールビューの更新を行うようにしてある。
		Observable.NextFrame().First().Subscribe(_ => {
			// The scrollbars update one frame later, and AddTo ties the subscription to this
			// component.
			scrollView.UpdateScrollbars();
		}).AddTo(this);
	}

    #endregion

    #region 画面演出メソッド

    /// <summary>
    /// メール一覧表示テーブルの作成
    /// </summary>
    void CreateMailList(AppData appData, Action cb = null) {

		// メール一覧ビューの作成用コンテナの清掃
		UtilComponent.DestroyChildren(mailParent);

		// 未読数/全メール数表示
		UtilComponent.SetLabel(lblReadCount, string.Format("{0}/{1}", mailUnreadCount, mailAllCount));

		// 受領可能ボタンOff
		UtilComponent.SetActive(objDeleteShadow, (mailAllCount <= 0));
		// Each shadow is active when its count is zero: no mail to delete, or no unread mail to
		// accept.
		UtilComponent.SetActive(objAcceptShadow, (mailUnreadCount <= 0));

		// メールリストが空の場合
		if(appData.Count == 0){
			// メールが無いテクスチャを表示
			UtilComponent.SetActive(nonTexture, true);

		// メールが持てるのであれば
		} else {
			// 一覧表示テーブルのオブジェクトがあったらテクスチャを非表示する
			UtilComponent.SetActive(nonTexture, false);

			// 前ボタン　
			if(0 < page){
				// The back row appears only after the first page. The next row appears when offset
				// + 20 is below the total. For example, offset 20 with a total of 45 shows it; a
				// total of 40 does not.
				CreateDataView("back", null, false).ViewWillApper();
			}

			// メール
			foreach(AppData _appData in appData){
				// Each list entry is wrapped in a UserMailData for its row.
				CreateDataView("mail", new UserMailData(_appData), false).ViewWillApper();
			}

			// 次ボタン
			if(offset+PAGE_MAX_MAIL_COUNT < mailAllCount){
				CreateDataView("next", null, true).ViewWillApper();
			}

			// メール一覧リストの表示を反映する
			mailList.Reposition();

			// スクロールビューをリセット
			scrollView.ResetPosition();
		}

		// 必要であればコールバックを実行
		if(cb != null){
			// The callback runs even when the list is empty.
			cb();
		}
	}

	/// <summary>
	/// メールのビューテーブルの作成
	/// </summary>
	MailBoxDataView CreateDataView(string prefabName, UserMailData userMailData, bool isNext){
		// The row kind follows the arguments: mail data gives a mail row, otherwise isNext gives a
		// next row, otherwise a back row.
		var data = PrefabBehaviour.Load<MailBoxDataView>(PREFAB_PATH.PARTS.MAIL.MAIL_DATA_VIEW, mailParent.transform, prefabName);

		// 要素がある場合
		if(userMailData != null){
			data.SetMailLabel(userMailData);
		// 次ボタン
		} else if(isNext) {
			data.InitBtn(data.nextButtonComponent, OnNext);
			data.SetNextButton(true);
		// 前ボタン
		} else {
			data.InitBtn(data.backButtonComponent, OnBack);
			data.SetBackButton(true);
		}
		return data;
	}

	#endregion


	#region イベントハンドラ

	/// <summary>
	/// メール削除ボタン押下アクション
	/// </summary>
	public void OnDeleteAllBtn() {
		// The isProcess guard drops taps while a request or dialog is still pending.
		if(isProcess){
			return;
		}
		ProcessIncrement();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// The lock stays held through the dialog and is released by cancel, error or success.
		MailDeleteModal();
	}

	/// <summary>
	/// メールアイテム受取ボタン押下アクション
	/// </summary>
	public void OnItemGetAllBtn() {
		if(isProcess){
			return;
		}
		ProcessIncrement();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// The error callback only releases the lock; the list is not rebuilt.
		ApiAccessFrom("user/mail/item/accept/all", MAIL_API_TYPE.ALL_GET, _ => {
			// 向こうからのエラーで、アイテム受領できるメールがなかった場合はエラー表示のモーダルが出るだけなので
			// 通信前に進行度を0から1にカウントアップしていた場合に、通信終了後に1から0へ戻す動作を
			// このタイミングでもチェックしてあげる。
			if(isProcess){
				ProcessDecrement();
			}
		});
	}
	/// <summary>
	/// 前へ戻るボタン押下アクション
	/// </summary>
	public void OnBack(BaseDataView  baseDataView) {
		if(isProcess){
			return;
		}
		ProcessIncrement();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		page--;
		// For example, page 2 becomes page 1 with offset 20.
		offset = page * PAGE_MAX_MAIL_COUNT;

		ApiAccessFrom("user/mail/list/index", MAIL_API_TYPE.TOP_LIST);
	}

	/// <summary>
	/// 次へ進むボタン押下アクション
	/// </summary>
	public void OnNext(BaseDataView baseDataView) {
		if(isProcess){
			return;
		}
		ProcessIncrement();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// ページを進める
		page++;
		// For example, page 0 becomes page 1 with offset 20.
		offset = page * PAGE_MAX_MAIL_COUNT;

		ApiAccessFrom("user/mail/list/index", MAIL_API_TYPE.TOP_LIST);
	}

	#endregion

	#region モーダル処理メソッド

	/// <summary>
	/// メール削除ボタン押下の際の確認ダイアログ
	/// </summary>
	void MailDeleteModal() {
		DialogManager.Show<ButtonStandardDialogController>(false)
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage(MST_MESSAGE.MAIL.MAIL_DELETE_MESSAGE)
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE,_=>{
				// The delete request is sent only from the decide button. Its error callback
				// releases the lock taken in OnDeleteAllBtn.
				ApiAccessFrom("user/mail/delete/all", MAIL_API_TYPE.ALL_DELETE, access => {
					// 向こうからのエラーで、アイテム受領できるメールがなかった場合は、エラー表示のモーダルが出るだけなので、
					// 通信前に進行度を0から1にカウントアップしていた場合に、通信終了後に1から0へ戻す動作を
					// このタイミングでもチェックしてあげる。
					if(isProcess){
						ProcessDecrement();
					}
				});
			})
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL,_=>{
				if(isProcess){
					// Cancelling sends no request, so the lock is released here.
					ProcessDecrement();
				}
			});
	}

	/// <summary>
	/// アイテム受領完了ダイアログ
	/// </summary>
	void MailItemGetCompleteModal(AppData mailMessage) {
		// Shows the accepted items' message array in the completion dialog.
		DialogManager.Show<MailAllGetDialogController>(false)
			.SetData(mailMessage);
	}

	#endregion
}
