/*
 * Shows a single mail. On prep it calls the read API with the mail's unique id. On success it
 * fills the labels, and if the mail still has an unaccepted attachment it calls the accept API
 * before marking the view prepared. The accepted items' message list is held in getItemData and
 * shown in a dialog when the view is about to appear. The mailApiType field records which request
 * was sent last, and ApiSuccess branches on it, so one request at a time is expected. Delete asks
 * for confirmation and then returns to the mail page. A tapped link in the body asks before
 * opening the browser.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;
using System;
using Syrobex;
using System.Text.RegularExpressions;

public class MailContentPanelController : PanelController {

	/// <summary>
	/// メールPanelの設定情報
	/// </summary>
	private MailContentPanelDisplayOption mailContentDispOpt {
		// The cast uses "as", so this is null when panelDispOpt is another option type, and every
		// read of mailData would then throw.
		get {return panelDispOpt as MailContentPanelDisplayOption;}
	}

	public UILabel labelSendUser;	// メール送信元
	public UILabel labelTitle;		// メールタイトル
	public UILabel labelCreateDate;	// メール受信日
	public UILabel labelContent;	// メール文章
	public UITable tableListParent;	// メール表示テーブル
	public UIScrollView scrollView;

	/// <summary>
	/// 削除ボタンのラベル
	/// </summary>
	public UILabel lblDeleteButton;

    /// <summary>
    /// 文字数によって可変する当たり判定サイズ
    /// </summary>
    [SerializeField]
    BoxCollider mailTextCollider;

	/// <summary>
	/// API種別
	/// </summary>
	MAIL_API_TYPE mailApiType;
	/// <summary>
	/// Each value selects one branch in ApiSuccess.
	/// </summary>
	private enum MAIL_API_TYPE: int {
		READ = 0,	// メール読み込み
		GET,	// 添付アイテム読み込み
		DELETE,		// メール一件削除
	}

	// 受領が発生した場合のみ配布されるレスポンスデータの保持用変数
	AppData getItemData = null;

	protected override void ViewActionPrep () {

		// ボタンラベルをセット
		UtilComponent.SetLabel(lblDeleteButton, MST_MESSAGE.BUTTON.DELETE);

		/* アセット読み込み */
		PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MAIL_ALL_GET_BANNER]);
		// Only this first request gets ApiErrorViewApper as its error callback; the accept and
		// delete requests pass none.
		ApiAccessFrom("user/mail/read/one", MAIL_API_TYPE.READ, ApiErrorViewApper);

	}

	protected override void ViewActionWillApper () {

		// 項目を画面に表示
		CallbackWaitForFrame(ScrollViewResetPosition, 2);

		// getItemData is only set by a successful GET response. Clearing it here means the
		// completion dialog shows once, not on every later appearance.
		if(getItemData != null){
			DialogManager.Show<MailAllGetDialogController>(false)
				.SetData(getItemData);
			getItemData = null;
		}
	}

	/// <summary>
	/// 戻るボタン押下アクション
	/// </summary>
	public override void OnBack() {
		// TOPへ戻る
		AppMgrs.scene.Next(new MailDisplayOption());
	}

	#region /* API通信メソッド */

	/// <summary>
	/// 指定したAPIを呼び出す
	/// </summary>
	/// <param name="apiName">API名</param>
	/// <param name="cb">エラー時のコールバック</param>
	void ApiAccessFrom(string apiName, MAIL_API_TYPE mailApiType, Action<Access> cb = null) {
		// API種別を覚えていおく
		this.mailApiType = mailApiType;

		// Read, accept and delete all send this same single parameter.
		var parameter = new Dictionary<object, object>() {
			{"mail_unique_id", mailContentDispOpt.mailData.mailUniqueId},
		};

		var accessAction = new ApiAccess(apiName, parameter,
			(serverAccess, appData)=> {
				// ApiSuccess is called without its optional cb, so that argument is always null
				// here.
				ApiSuccess(serverAccess, appData);
			},
			cb
		);

		AppMgrs.access.AccessSet(accessAction, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// API呼び出し成功
	/// </summary>
	void ApiSuccess(Access access, AppData resultData, Action cb = null){
		// ApiAccessFrom overwrites mailApiType on every call, so this branch follows the most
		// recent request.
		switch(mailApiType){
			case MAIL_API_TYPE.READ:

				// メール情報の表示更新
				SetMailData(mailContentDispOpt.mailData);

				// 未受領チェック
				var isNotAccepted = (mailContentDispOpt.mailData.giftAcceptFlg != 1);

				// 未受領の添付アイテムがある場合は、ここでもう一度、サーバと通信して受領する。
				if(isNotAccepted && !string.IsNullOrEmpty((string)mailContentDispOpt.mailData.itemData)){
					// This chains a second request and switches mailApiType to GET, so ViewPreped
					// waits until the accept response arrives.
					ApiAccessFrom("user/mail/item/accept/one", MAIL_API_TYPE.GET);
				}else{
					// 描画完了
					ViewPreped();
				}

				break;

			case MAIL_API_TYPE.GET:

				// アイテム受領時の、アイテム購入完了のモーダルを出すのに使うデータを格納しておく
				getItemData = resultData["action"]["message_list"];

				// 描画完了
				ViewPreped();

				break;

			case MAIL_API_TYPE.DELETE:

				// メール一覧へ戻る
				AppMgrs.scene.Next(new MailDisplayOption());

				break;
		}

	}

	#endregion

    #region 画面演出メソッド

	/// <summary>
	/// APIから受け取ったデータを画面に表示する
	/// </summary>
	void SetMailData(UserMailData data) {

		// タイトル設定
		UtilComponent.SetLabel(labelSendUser, data.sendUser);
		// The date is formatted with the master DATE_FORMAT string.
		UtilComponent.SetLabel(labelTitle, data.title);
		// 受信日設定
		UtilComponent.SetLabel(labelCreateDate, data.createDate.ToString(MST_MESSAGE.FORMAT.DATE_FORMAT));
		// 内容部分は設定があれば表示に切り替える
		UtilComponent.SetActive(labelContent, false);

		// 本文、または、替え文字列が入ってしている場合は、本文欄を更新する。
		if(!string.IsNullOrEmpty(data.content)){
			// The label was hidden just above and is shown again only for a non-empty body, so an
			// empty body leaves the area hidden.
			UtilComponent.SetActive(labelContent, true);

			UtilComponent.SetLabel(labelContent, ContentRepair(data.content));

            // 縦幅の大きさに依存するメールの当たり判定の設定が文字数によって異なるのでオリジナルで特例対応したい
            // メールの文章のサイズを求める
            mailTextCollider.center = new Vector3(mailTextCollider.center.x, labelContent.height * -0.5f, -5);
            mailTextCollider.size = new Vector3(mailTextCollider.size.x, labelContent.height);
        }

		// The table is repositioned after the body label's height may have changed.
		tableListParent.Reposition();
	}

	/// <summary>
	/// スクロールビューの位置をリセットし、表示完了とする。
	/// </summary>
	void ScrollViewResetPosition() {
		// ViewDidApper is called only after the scroll view is back at its start position.
		scrollView.ResetPosition();
		ViewDidApper();
	}

	#endregion

	#region イベントハンドラ

	/// <summary>
	/// 置き換え文字列対応版。(content_id=・・・のような文字を置き換え文字列に変換して表示します。)
	/// </summary>
	/// <returns>置き換え文字列に置き換えられた文章</returns>
	string ContentRepair(string orignal) {
		// Every "content_id=" token in the body is replaced by the matching mail content text from
		// the master. For example, "See content_id=5" with entry 5 "Hi" becomes "See Hi".
		int id = 0;
		string replaceText = string.Empty;
		string tmpText = string.Empty;

		// 記入されている置き換えを見つけたら、置き換えテキスト文字列をマスタから探し、置き換えを行う。
		Regex regex = new Regex(@"content_id=(?<id>.\d*)");

		// The group takes one character after "=", then any digits, and int.Parse reads the result
		// as the id.
		MatchCollection matches = regex.Matches(orignal);

		tmpText = orignal;

		foreach(Match m in matches){
			if(m.Success){
				string _t = m.Groups["id"].Value;

				// 置き換えテキスト文字列を探す
				id = int.Parse(_t);
				if(Cache.mst.mailContent.ContainsKey(id)){
					replaceText = Cache.mst.mailContent[id].content;
				}

				// 置き換えテキスト文字列を置き換える
				Regex r = new Regex(string.Format(@"content_id={0}(?!\d)", id));
				// The lookahead "(?!\d)" stops the id 5 from also rewriting the start of
				// "content_id=50". A second token with the same id finds nothing left to replace.
				tmpText = r.Replace(tmpText, replaceText);
			}
		}
		return tmpText;
	}

	/// <summary>
	/// 削除ボタン押下アクション
	/// </summary>
	public void OnDeleteBtn() {
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// The delete API is called only from the decide button; cancel just closes the dialog.
		DialogManager.Show<ButtonStandardDialogController>(false)
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage(MST_MESSAGE.MAIL.MAIL_DELETE_ONE_MESSAGE)
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ => {
				ApiAccessFrom("user/mail/delete/one", MAIL_API_TYPE.DELETE);
			})
			.SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
	}

	/// <summary>
	/// メールのメッセージラベルのクリック判定メソッド
	/// </summary>
	/// <param name="lblMessage">ハイパーリンクがあるであろうメールのMessageラベル</param>
	public void OnClickMessageLabel(UILabel lblMessage) {

		// ハイパーリンクがある場合のみ
		var webUrl = lblMessage.GetUrlAtPosition(UICamera.lastWorldPosition);
		// GetUrlAtPosition uses the last touch position, and an empty result means no link was
		// tapped.
		if(!string.IsNullOrEmpty(webUrl)) {

			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

			// メッセージにシリアルコードが含まれている場合
			var codeMatch = Regex.Match(labelContent.text, MST_CONFING.MAIL_REGEX_SERIAL_CODE);
			var confirmMessage = MST_MESSAGE.INFO.INFO_CONFIRM_OPEN_BROWSER;
			if(!string.IsNullOrEmpty(codeMatch.Groups["code"].Value)) {
				// The code is copied before the dialog opens, so it stays on the clipboard even if
				// the user answers No.
				CopyToClipboard.SetCopyToClipboard(codeMatch.Groups["code"].Value);
				confirmMessage = MST_MESSAGE.MAIL.CONFIRM_OPEN_CAMPAIGN_SITE;
			}

			DialogManager.Show<ButtonStandardDialogController>(false)
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ => {
					// The URL captured from the tap is opened only on Yes.
					Application.OpenURL(webUrl);
				})
				.SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL)
				.SetMessage(confirmMessage);
		}
	}

	#endregion
}
