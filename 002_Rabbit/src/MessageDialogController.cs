/*
 * General message dialog whose one button is the cancel button. Both SetDecideButton overloads and
 * SetDecideAction route into cancelButton and cancelAction, so a callback registered as a decide
 * action runs on close. OnCloseButton runs it once while the dialog is showing and then hides the
 * dialog; the Android back key does the same.
 */
using UnityEngine;

/// <summary>
/// 汎用メッセージダイアログコントローラー
/// </summary>
public class MessageDialogController : BaseDialogController {
	public override string Path { get { return "Prefabs/Dialog/MessageDialog"; } }

	/// <summary>
	/// メッセージの配置を指定する.
	/// </summary>
	/// <param name="alignment">Alignment.</param>
	public DialogController SetMessageAlignment(NGUIText.Alignment alignment) {
		this.lblMessage.alignment = alignment;
		return this;
	}

	/// <summary>
	/// キャンセルボタンの設定.
	/// </summary>
	/// <returns>The cancel button.</returns>
	public override DialogController SetDecideButton(string name, APP_DEFINE.SE_ID seId, ButtonEvent callback = null, int fontSize = 0) {
		// The button's own click handler is OnCancelButton, while the caller's callback is stored
		// separately as cancelAction.
		return this.SetDecideButton(new BtnOption(name, seId, this.OnCancelButton, fontSize), callback);
	}

	/// <summary>
	/// ボタンの設定.
	/// </summary>
	/// <returns>The decide button.</returns>
	public override DialogController SetDecideButton(BtnOption option, ButtonEvent callback) {
		// Without a cancel button in the prefab, the callback is still stored.
		if(null != this.cancelButton) {
			this.cancelButton.BtnInit(option, ButtonComponent.Trigger.OnClick);
		}
		this.cancelAction = callback;

		return this;
	}

	public override DialogController SetDecideAction(ButtonEvent callback) {
		this.cancelAction = callback;

		return this;
	}

	/// <summary>
	/// ボタンが押された時の処理.
	/// </summary>
	public override void OnCloseButton() {
		if(this.IsShowing != true) {
			return;
		}

		if(this.cancelAction != null) {
			this.cancelAction();
		}

		this.Hide();
	}

	public override void OnAndroidBackButton() {
		// 戻る = キャンセルと同じ結果
		this.OnCloseButton();
	}
}
