/*
 * A button option for modal dialogs. Done first closes modals: all of them when no display option
 * is set, otherwise the described modal unless CheckHideModalWithButtonName refuses. It then
 * passes the display option to modalAct.
 */
using System;

public class ModalBtnOption : BtnOption
{
	private ModalDisplayOption modalDispOpt;

	public Action<ModalDisplayOption> modalAct
	{
		get;
		private set;
	}

	public ModalBtnOption(string name, APP_DEFINE.SE_ID seId, Action<ModalDisplayOption> action = null)
		: base(name, seId, null)
	{
		modalAct = action;
	}

	public ModalBtnOption(BTN_TYPE btnType, Action action, bool isCancel = false)
	{
		// Button types other than DONE and CLOSE keep the NONE label and sound from the base
		// constructor.
		switch (btnType)
		{
		case BTN_TYPE.DONE:
			name = MESSAGE_DEFINE.BUTTON.DONE;
			seId = APP_DEFINE.SE_ID.DONE;
			break;
		case BTN_TYPE.CLOSE:
			name = ((!isCancel) ? MESSAGE_DEFINE.BUTTON.CLOSE : MESSAGE_DEFINE.BUTTON.CANCEL);
			seId = APP_DEFINE.SE_ID.CANCEL;
			break;
		}
		// This wrapper ignores the display option. A null action falls back to hiding all modals.
		modalAct = delegate
		{
			if (action != null)
			{
				action();
			}
			else
			{
				AppMgrs.scene.HideAllModal();
			}
		};
	}

	public void SetButtonInfo(string name, APP_DEFINE.SE_ID seId)
	{
		this.name = name;
		this.seId = seId;
	}

	public void SetModalDisplayOption(ModalDisplayOption modalDispOpt)
	{
		this.modalDispOpt = modalDispOpt;
	}

	public override void Done()
	{
		if (modalDispOpt == null)
		{
			AppMgrs.scene.HideAllModal();
		}
		else if (CheckHideModalWithButtonName())
		{
			AppMgrs.scene.HideModal(modalDispOpt.IsSystemModal, null, modalDispOpt.isContinuityModal);
		}
		if (modalAct != null)
		{
			modalAct(modalDispOpt);
		}
	}

	private bool CheckHideModalWithButtonName()
	{
		// Returns false only for a contact-us button on a modal whose IsHideModal is false, which
		// keeps that modal open.
		if (!modalDispOpt.IsHideModal && name == MESSAGE_DEFINE.MODEL_CHANGE.CONTAC_US_BTN_TEXT)
		{
			return false;
		}
		return true;
	}
}
