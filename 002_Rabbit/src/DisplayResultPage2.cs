/*
 * Runs the second result page. It prepares the character experience gauges, opens the modal, and
 * starts their animation one second later. Taps during DISP_CHARA_EXP skip the animation, but only
 * once the experience label has left "0". When the animation ends, the card notice is shown once,
 * and then the OK button and tap screen are enabled. PushNextButton is accepted only in
 * WAIT_END_RESULT, and it calls endPageAction after 0.2 s plus one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayResultPage2 : ContentsBehaviour
{
    public enum STATE : int
    {
        INIT_START,
        DISP_CHARA_EXP,
        END_DISP_CHARA_EXP,
        WAIT_END_RESULT,
        OK_PUSHED,
    }
    
    public DisplayResultCardExp     displayResultCardExp;
	public Animator					modalAnimator;
	public STATE		            playState;
	public UIButton					okButton;
	public GameObject               objTapScreen;

	public UILabel 					lblGetTrust;
	public UILabel 					lblGetCharaExp;

    private PlayResultApiData       resultData;
    private AppData                 noticeInfo;
    private List<string>            trustTag;
    
    private System.Action           endPageAction;
    private bool isShowPage2;
    
    public void InitAnimator()
	{
		modalAnimator.SetInteger("ModalFlg", 0);
	}
    
	public void InitPage2(PlayResultApiData resultData, AppData noticeInfo, List<string> trustTag, System.Action endPageAction) {

		UtilComponent.SetLabel(lblGetTrust, MST_MESSAGE.LIVE.GET_TRUST);
		UtilComponent.SetLabel(lblGetCharaExp, MST_MESSAGE.LIVE.GET_CHARA_EXP);

        this.resultData = resultData;
        this.noticeInfo = noticeInfo;
        this.trustTag = trustTag;
        this.endPageAction = endPageAction;

		// ボタンを無効
		if (okButton) {
			okButton.isEnabled = false;
		}

        UtilComponent.SetActive(objTapScreen, false);
		
        StartCoroutine(StartPage());
	}

    IEnumerator StartPage()
    {
        // Gauges are built before the modal opens, and a frame passes so they exist before the
        // open animation.
        displayResultCardExp.InitResultExp(resultData, MusicInterface.Instance.userDeckData);
        
        yield return null;

        modalAnimator.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);

        yield return new WaitForSeconds(1.0f);
        playState = STATE.DISP_CHARA_EXP;
        displayResultCardExp.StartExpAnimation(EndMoveExpGauge);
    }

    public void Update () {

		// Taps are ignored until the total experience label shows something other than "0".
		// isShowPage2 then stays true.
		if (displayResultCardExp.getExpLabel.countUpLabel.text != "0") {
			isShowPage2 = true;
		}

		if (!isShowPage2) {
			return;
		}


		switch (playState)
		{
			case STATE.DISP_CHARA_EXP:
				if (Input.GetMouseButtonUp(0))
				{
					displayResultCardExp.SkipExpAnimation();
				}
				break;
		}


    }

    // 経験値ゲージ再生終了
    private void EndMoveExpGauge()
    {
        AppDebug.Log("EndMoveExpGauge");
        // The animation can report its end more than once, so the notice is shown only for the
        // first report.
        if (playState != STATE.END_DISP_CHARA_EXP)
        {
            playState = STATE.END_DISP_CHARA_EXP;
            
            // お知らせを表示する
            ShowCardNotice();
        }
    }
    
    // カードに関するお知らせ
    private void ShowCardNotice()
    {
        if (noticeInfo != null)
        {
            // The trust tag list and the extra true argument are passed only when trustTag is set.
            if (trustTag == null)
            {
                ServerAccess.ShowNotice(noticeInfo, null, EndShowNotice);
            }
            else
            {
                ServerAccess.ShowNotice(noticeInfo, null, EndShowNotice,trustTag, true);
            }
        }
        else
        {
            EndShowNotice();
        }
    }
    
    private void EndShowNotice()
    {
        playState = STATE.WAIT_END_RESULT;
        if (okButton)
        {
            okButton.isEnabled = true;
        }
        UtilComponent.SetActive(objTapScreen, true);
    }
    
    public virtual void PushNextButton()
	{
        switch (playState)
        {
            case STATE.WAIT_END_RESULT:
                // The state changes before the coroutine starts, so further presses fall outside
                // WAIT_END_RESULT and are ignored.
                playState = STATE.OK_PUSHED;
                StartCoroutine(EndPage());
            break;
        }
    }
    
    IEnumerator EndPage()
    {
        // Skips any gauge animation still running before the page is left.
        displayResultCardExp.SkipExpAnimation();
        yield return new WaitForSeconds(0.2f);
        
        yield return null;
        
        if (endPageAction != null)
        {
            endPageAction(); 
        }
        UtilComponent.SetActive(objTapScreen, false);
    }

}
