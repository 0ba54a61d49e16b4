/*
 * Serves the serial entry panel, where the player submits either a serial code or a serial word to
 * the server. Prep fills every label from the message table and, when the present code flag is not
 * 0, hides the code section and moves the word section up. Each send button checks for a request
 * in progress and for empty input, raises the process count, and posts the text. On success a
 * message is shown, and both outcomes lower the count again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シリアル入力ファイル
/// </summary>
public class SerialTopPanelController : PanelController
{
    public GameObject objSerialCode;
    public Transform trSerialWord;

    public UIInput serialCode;
    public UIInput serialWord;

    #region TitleLabel

    [Header("TitleLabel")]
    public UILabel lblCodeTitle;
    public UILabel lblCodeMessage;
    public UILabel lblCodeSample;
    public UILabel lblCodeNotice;
    public UILabel lblWordTitle;
    public UILabel lblWordMessage;
    public UILabel lblWordSample;
    public UILabel[] lblSendButton;

    #endregion

    override protected void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblCodeTitle, MST_MESSAGE.SERIAL.CODE_TITLE);
        UtilComponent.SetLabel(lblCodeMessage, MST_MESSAGE.SERIAL.CODE_MESSAGE);
        UtilComponent.SetLabel(serialCode.label, MST_MESSAGE.SERIAL.CODE_INPUT);
        UtilComponent.SetLabel(lblCodeSample, MST_MESSAGE.SERIAL.CODE_SAMPLE);
        UtilComponent.SetLabel(lblCodeNotice, MST_MESSAGE.SERIAL.CODE_NOTICE);
        UtilComponent.SetLabel(lblWordTitle, MST_MESSAGE.SERIAL.WORD_TITLE);
        UtilComponent.SetLabel(lblWordMessage, MST_MESSAGE.SERIAL.WORD_MESSAGE);
        UtilComponent.SetLabel(serialWord.label, MST_MESSAGE.SERIAL.WORD_INPUT);
        UtilComponent.SetLabel(lblWordSample, MST_MESSAGE.SERIAL.WORD_SAMPLE);
        for (int i = 0; i < lblSendButton.Length; i++)
        {
            UtilComponent.SetLabel(lblSendButton[i], MST_MESSAGE.CHARA.SEND);
        }
        // A flag of 0 shows both sections; any other value hides the code input and places the
        // word section at y = -30.
        var serialCodeFlag = (MST_CONFING.PRESENT_CODE_FLG == 0);
        if(!serialCodeFlag)
        {
            UtilComponent.SetActive(objSerialCode, false);
            trSerialWord.localPosition = new Vector3(0, -30f, 0);
        }

        ViewPreped();
    }

    #region Button

    /// <summary>
    /// シリアル通信（code）
    /// </summary>
    public void ApiSendSerialCode()
    {
        // Returns early while isProcess is set, so a second tap cannot send twice until a callback
        // lowers the count.
        if (isProcess)
        {
            return;
        }
        if (!ValidateStringEmpty(serialCode.value))
        {
            return;
        }

        ProcessIncrement();
        IDictionary<object, object> request = new Dictionary<object, object>
        {
            {"serial_code",serialCode.value},
        };

        var api = new ApiAccess("campaign/input/code", request, ApiSuccess, ApiFaild);
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// シリアル通信（ワード）
    /// </summary>
    public void ApiSendSerialWord()
    {
        if (isProcess)
        {
            return;
        }
        if (!ValidateStringEmpty(serialWord.value))
        {
            return;
        }
        ProcessIncrement();
        // The server field is serial_code for both the code request and the word request.
        IDictionary<object, object> request = new Dictionary<object, object>
        {
            {"serial_code",serialWord.value},
        };

        var api = new ApiAccess("campaign/input/word", request, ApiSuccess, ApiFaild);
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// 成功時
    /// </summary>
    private void ApiSuccess(Access access, AppData resultData)
    {
        MessageModal(MST_MESSAGE.SERIAL.SERIAL_GET_MESSAGE);
        ProcessDecrement();
    }

    /// <summary>
    /// 失敗時
    /// </summary>
    private void ApiFaild(Access access)
    {
        // Shows nothing here; only the process count is lowered.
        ProcessDecrement();
    }

    /// <summary>
    /// 文字列が空か判定
    /// </summary>

    private bool ValidateStringEmpty(string message)
    {
        // Null or empty input shows the no-text modal and returns false, so nothing is sent; input
        // that is only whitespace passes.
        if (string.IsNullOrEmpty(message))
        {
            //モーダルの表示
            MessageModal(MST_MESSAGE.SERIAL.SERIAL_NON_TEXT_MESSAGE);
            return false;
        }
        return true;
    }
    #endregion
}
