/*
 * Lets the user pick a chat background among five choices and saves it only when confirmed.
 * Opening the modal reads the stored setting into a pending value and shows only the marker object
 * for it. Each Set method replaces the pending value and moves the single visible marker without
 * touching storage. OnDoneButton writes the pending value back to the user store, runs the
 * caller's callback and closes the modal, so closing any other way leaves the stored setting
 * unchanged.
 */
using UnityEngine;

public class ChatBackGroundSettingModalController : ModalController {
	public GameObject defaultButton;
	public GameObject autoButton;
	public GameObject i7Button;
	public GameObject triggerButton;
	public GameObject revaleButton;

	APP_DEFINE.RABBIT_CHAT_BACKGROUND backgroundType;

	protected override void ViewActionPrep() {
		backgroundType = Cache.kvsUser.chatBackgroundSetting;
		ClearButton();
		// A stored value that matches none of the five cases leaves every marker hidden, because
		// ClearButton has already run.
		switch (backgroundType) {
			case APP_DEFINE.RABBIT_CHAT_BACKGROUND.DEFAULT:
				UtilComponent.SetActive(defaultButton, true);
				break;
			case APP_DEFINE.RABBIT_CHAT_BACKGROUND.AUTO:
				UtilComponent.SetActive(autoButton, true);
				break;
			case APP_DEFINE.RABBIT_CHAT_BACKGROUND.I7:
				UtilComponent.SetActive(i7Button, true);
				break;
			case APP_DEFINE.RABBIT_CHAT_BACKGROUND.TRIGGER:
				UtilComponent.SetActive(triggerButton, true);
				break;
			case APP_DEFINE.RABBIT_CHAT_BACKGROUND.REVALE:
				UtilComponent.SetActive(revaleButton, true);
				break;
		}
		ViewPreped();
	}

	private void ClearButton() {
		UtilComponent.SetActive(defaultButton, false);
		UtilComponent.SetActive(autoButton, false);
		UtilComponent.SetActive(i7Button, false);
		UtilComponent.SetActive(triggerButton, false);
		UtilComponent.SetActive(revaleButton, false);
	}

	public void SetDefault() {
		backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.DEFAULT;
		ClearButton();
		UtilComponent.SetActive(defaultButton, true);
	}

	public void SetAuto() {
		backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.AUTO;
		ClearButton();
		UtilComponent.SetActive(autoButton, true);
	}

	public void SetI7() {
		backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.I7;
		ClearButton();
		UtilComponent.SetActive(i7Button, true);
	}

	public void SetTrigger() {
		backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.TRIGGER;
		ClearButton();
		UtilComponent.SetActive(triggerButton, true);
	}

	public void SetRevale() {
		backgroundType = APP_DEFINE.RABBIT_CHAT_BACKGROUND.REVALE;
		ClearButton();
		UtilComponent.SetActive(revaleButton, true);
	}

	public void OnDoneButton() {
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
		// The pending choice is stored before the callback runs, so the callback already sees the
		// new setting.
		Cache.kvsUser.chatBackgroundSetting = backgroundType;
		this.modalDispOpt.Callback.Invoke();
		AppMgrs.scene.HideModal(false);
	}
}
