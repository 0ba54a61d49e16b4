/*
 * One row in the mailbox list. It shows a mail's sender, title, age, opened state and gift state,
 * or it acts as a back or next paging button instead. SetMailLabel stores the mail and resets the
 * row to its normal look. OnBtn later opens the content panel for that stored mail.
 */
using System;
using UnityEngine;

public class MailBoxDataView : BaseDataView
{
  public GameObject objNormal;
  public GameObject objBack;
  public GameObject objNext;
  public UILabel sendUserName;
  public UILabel mailTitle;
  public UILabel createDate;
  public UISprite texGift;
  public UISprite mailIconTexture;
  public GameObject shadow;
  public ButtonComponent backButtonComponent;
  public UILabel lblBackButton;
  public ButtonComponent nextButtonComponent;
  public UILabel lblNextButton;
  private UserMailData mailData;

  public void SetBackButton(bool isBack)
  {
    // objNormal is always the opposite of this paging object. Each setter touches only its own
    // paging object plus objNormal.
    UtilComponent.SetActive(this.objNormal, !isBack);
    UtilComponent.SetActive(this.objBack, isBack);
    UtilComponent.SetLabel(this.lblBackButton, MST_MESSAGE.MAIL.BACK_MAIL);
  }

  public void SetNextButton(bool isNext)
  {
    UtilComponent.SetActive(this.objNormal, !isNext);
    UtilComponent.SetActive(this.objNext, isNext);
    UtilComponent.SetLabel(this.lblNextButton, MST_MESSAGE.MAIL.NEXT_MAIL);
  }

  public void SetMailLabel(UserMailData mailData)
  {
    // Passing false to both setters leaves objNormal active, since each one activates it when its
    // flag is false.
    this.SetNextButton(false);
    this.SetBackButton(false);
    this.mailData = mailData;
    UtilComponent.SetLabel(this.sendUserName, string.Format(MST_MESSAGE.MAIL.SEND_USER_NAME, (object) this.mailData.sendUser));
    UtilComponent.SetLabel(this.mailTitle, this.mailData.title);
    // Age is shown in the largest nonzero unit. For example, 2 days 5 hours shows 2 days, and 0
    // days 3 hours shows 3 hours. Anything else shows minutes, which can be 0 for a new mail.
    TimeSpan timeSpan = AppDateTime.GetDateTime() - this.mailData.createDate;
    if (timeSpan.Days != 0)
      UtilComponent.SetLabel(this.createDate, string.Format(MST_MESSAGE.FORMAT.BEFORE_DATE_DAY, (object) timeSpan.Days.ToString()));
    else if (timeSpan.Hours != 0)
      UtilComponent.SetLabel(this.createDate, string.Format(MST_MESSAGE.FORMAT.BEFORE_DATE_HOUR, (object) timeSpan.Hours.ToString()));
    else
      UtilComponent.SetLabel(this.createDate, string.Format(MST_MESSAGE.FORMAT.BEFORE_DATE_MINNTE, (object) timeSpan.Minutes.ToString()));
    // A status of 2 shows the opened mail icon, and any other value shows the closed one.
    if (this.mailData.status == 2)
      this.mailIconTexture.spriteName = "mail_icon_open";
    else
      this.mailIconTexture.spriteName = "mail_icon_close";
    // The gift icon appears only when the mail carries item data. A giftAcceptFlg of 1 picks the
    // opened present sprite.
    if (!string.IsNullOrEmpty(this.mailData.itemData))
    {
      this.texGift.gameObject.SetActive(true);
      if (this.mailData.giftAcceptFlg == 1)
        UtilComponent.SetSprite(this.texGift, "icon_present_open");
      else
        UtilComponent.SetSprite(this.texGift, "icon_present_close");
    }
    else
      this.texGift.gameObject.SetActive(false);
    // The shadow does not check item data. A mail that is opened and has giftAcceptFlg 1 is dimmed
    // even when it has no gift.
    if (this.mailData.giftAcceptFlg == 1 && this.mailData.status == 2)
      UtilComponent.SetActive(this.shadow, true);
    else
      UtilComponent.SetActive(this.shadow, false);
  }

  public void OnBtn()
  {
    AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, (Action) null);
    // Uses the mail from the latest SetMailLabel call.
    MailContentPanelDisplayOption option = new MailContentPanelDisplayOption(this.mailData);
    AppMgrs.scene.Next((PanelDisplayOption) option, false);
  }
}
