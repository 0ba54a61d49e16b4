/*
 * Ends a character story only after the player confirms in a yes/no dialog. Yes marks the sequence
 * as ended, shows the shadow and starts closing the menu; no only plays the cancel sound.
 */
using UnityEngine;

public class CharaStoryAdvMenuButtonComponent : AdvMenuButtonComponent
{
	public CharaStoryAdvMenuButtonComponent() {
	}

	public override void OnStoryEnd () {
		DialogManager.Show<ButtonStandardDialogController>().
			SetButtonType( APP_DEFINE.MODAL.BUTTON_TYPE.TWO ).
			SetMessage( MST_MESSAGE.STORY.END_ADVENTUR_MESSAGE ).
			SetDecideButton( MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (o)=>{
				adventureViewr.advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.END;
				UtilComponent.SetActive( objShadow, true );
				StartCoroutine(MenuClose());
			} ).
			SetCancelButton( MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL );
	}
}
