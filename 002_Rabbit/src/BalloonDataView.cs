/*
 * Renders one chat balloon made of a character icon, a text message or stamp, and a time and read
 * footer. Each icon load hides all content and shrinks the balloon to zero scale. ViewMessage or
 * ViewStamp then reveals the content, and RunTweenAnimation scales the balloon up. SetMessage
 * inserts the user's story name into the text. It then wraps the text by measuring candidate
 * strings on a separate dummy label against a width limit. The unwrapped text is kept, so
 * ReSizeFont can rewrap it at the other font size.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BalloonDataView : BaseDataView
{

    public GameObject objIcon;

    /** アイコン */
    [Header("Icon")]
    public GameImageView charaIcon;

    /** メッセージ本文 */
    [Header("Message")]
    public UILabel lblMessage;
    [SerializeField]
    private UILabel dummy;
    public UISprite spMessageBalloon;

    /** スタンプ */
    [Header("Stamp")]
    public GameImageView stampImageView;

    /** 時間とか既読文句 */
    [Header("Info")]
    public GameObject objInfo;

    public UILabel lblNowTime;
    [SerializeField]
    private UILabel lblRead;

    /** 追加順を表す */
    public int sequenceNo;

    /** 吹き出しアニメーションの持続時間（秒） */
    public float tweenDuration = 0.3f;

    /// <summary>
    /// Line width limit at the normal font size; newLineWidthForFull is the limit at the large
    /// size.
    /// </summary>
    [SerializeField]
    private float newLineWidth = 326;
    [SerializeField]
    private float newLineWidthForFull = 350;

    /// <summary>
    /// 通常時フォントサイズ
    /// </summary>
    public int fontSize = 20;
    /// <summary>
    /// 文字数が多いとき用フォントサイズ
    /// </summary>
    public int fullFontSize = 30;

    /// <summary>
    /// Text exactly as passed to SetMessage, before formatting and wrapping, so ReSizeFont can
    /// rebuild the label from it.
    /// </summary>
    private string messageOrigin;

    #region Public Method
    /// <summary>
    /// メッセージ（本文）のセッタ
    /// 自動で改行も行われる
    /// </summary>
    /// <param name="message">text</param>
    public void SetMessage(string message, bool isFull = false)
    {
        messageOrigin = message;

        int messageFontSize = 0;
        if (isFull)
        {
            messageFontSize = fullFontSize;
        }
        else
        {
            messageFontSize = fontSize;
        }
        lblMessage.fontSize = messageFontSize;
        // string.Format replaces {0} with the story name; any other brace in the message must be a
        // valid format item, or string.Format throws FormatException.
        string wrappedMessage = InsertNewLine(string.Format(message, Cache.user.param.storyName), isFull);
        UtilComponent.SetLabel(lblMessage, wrappedMessage);
    }

    /// <summary>
    /// 吹き出しのtween実行
    /// </summary>
    public void RunTweenAnimation()
    {
        UITweener.Begin<TweenScale>(spMessageBalloon.gameObject, tweenDuration);
    }

    /// <summary>
    /// スタンプ画像のセッタ
    /// </summary>
    /// <param name="stampId">スタンプID</param>
    public void SetStamp(int stampId)
    {
        if (stampImageView != null)
        {
            stampImageView.LoadStampImage(stampId);
        }
        ViewStamp();
    }

    public void LoadIconImage(int charaId, bool isSecret)
    {
        charaIcon.LoadCharaImage(charaId, isSecret);
        AllInActive();
    }

    public void LoadIconImage(string iconFileName)
    {
        charaIcon.LoadImageName(iconFileName);
        AllInActive();
    }


    public void LoadHeroineImage(int id)
    {
        charaIcon.LoadImage(id);
        AllInActive();
    }

    /// <summary>
    /// Shared reset used by every icon loader. It leaves no text, stamp or footer visible and sets
    /// a zero scale, so the balloon stays invisible until it is tweened.
    /// </summary>
    private void AllInActive()
    {
        UtilComponent.SetActive(lblMessage.gameObject, false);
        UtilComponent.SetActive(stampImageView.gameObject, false);
        UtilComponent.SetActive(objInfo, false);
        spMessageBalloon.transform.localScale = Vector3.zero;
    }

    public void ReSizeFont(bool isFull)
    {
        SetMessage(messageOrigin, isFull);
    }

    public void ViewMessage()
    {
        UtilComponent.SetActive(lblMessage.gameObject, true);
        // Requires a UIScrollView among the parents; GetComponentInParent returns null otherwise
        // and this line throws.
        GetComponentInParent<UIScrollView>().ResetPivotPosition();
        ViewInfo();
    }

    public void ViewStamp()
    {
        // Stamps never show the time and read footer; only ViewMessage turns it on.
        UtilComponent.SetActive(objInfo, false);
        UtilComponent.SetActive(stampImageView.gameObject, true);
    }
    #endregion

    private void ViewInfo()
    {
        UtilComponent.SetActive(objInfo, true);
        // The time shown is the device clock at the moment the message is revealed.
        UtilComponent.SetLabel(lblNowTime, System.DateTime.Now.ToShortTimeString());
        UtilComponent.SetLabel(lblRead, MST_MESSAGE.RABBIT_CHAT.RABBIT_CHAT_ALREADY_READ);
    }

    #region 

    /// <summary>
    /// 文字数を計算して入力文に改行を挿入する
    /// </summary>
    /// <param name="message"></param>
    /// <param name="isFull"></param>
    /// <returns></returns>
    private string InsertNewLine(string message, bool isFull)
    {
        //文字数に収まっている
        if (!IsOverFlow(message, isFull))
        {
            // The whole text already fits on one line at the chosen width, so no breaks are added.
            return message;
        }
        //改行文字で文字列を分解
        Regex re = new Regex(@"([\n])");
        // The capturing group makes Split keep each "\n" as its own element, so existing breaks
        // survive the final join. For example, "ab\ncd" becomes "ab", "\n", "cd".
        var list = new List<string>();
        var layoutList = re.Split(message);
        for (int j = 0; j < layoutList.Length; j++)
        {
            //文字数に収まっている場合は挿入する
            if (!IsOverFlow(layoutList[j], isFull))
            {
                list.Add(layoutList[j]);
                continue;
            }
            //文字数に収まっていなければ改行コードを挿入する
            StringBuilder sbl = new StringBuilder();
            // Greedy wrap, one character at a time. When adding a character overflows, that
            // character is replaced by '\n', the line is stored, and the character starts the next
            // line. With room for three characters, "abcde" yields "abc\n" and then "de". A single
            // character wider than the limit produces an empty line before it.
            foreach (char text in layoutList[j].ToCharArray())
            {
                sbl.Append(text);
                if (IsOverFlow(sbl.ToString(), isFull))
                {
                    sbl.Remove(sbl.Length - 1, 1);
                    sbl.Append('\n');
                    list.Add(sbl.ToString());
                    sbl.Length = 0;
                    sbl.Append(text);
                }
            }
            // Stores what remains after the last inserted break, which can be an empty string.
            list.Add(sbl.ToString());
        }

        var sbr = new StringBuilder();
        foreach (var layout in list)
        {
            sbr.Append(layout);
        }


        return sbr.ToString();
    }


    /// <summary>
    /// シミュレートした文字列がオーバーフローするか
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <returns>オーバーフローしたか</returns>
    private bool IsOverFlow(string message, bool isFull)
    {
        // The result depends on the dummy label's width following its text, because the width is
        // read right after the text and font size are set.
        dummy.text = message;
        if (isFull)
        {
            dummy.fontSize = fullFontSize;
            if (dummy.width <= newLineWidthForFull)
            {
                return false;
            }
        }
        else
        {
            dummy.fontSize = fontSize;
            if (dummy.width <= newLineWidth)
            {
                return false;
            }
        }

        return true;
    }
    #endregion

}
