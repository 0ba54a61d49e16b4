/*
 * Shows one past-event banner with a reward button. Init stores the event id, loads the banner
 * image named from that id, writes a close-date message only while the event is open, and tints
 * the date sprite by reward type. Pressing the button sends the id to the reward API. On success a
 * yes/no dialog can lead to the mail screen, and the banner and button colliders are turned off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PastEventBannerDataView : BaseDataView
{
    public GameImageView bannerImage;
    public UILabel lblGetRewardButton;
    public GameObject objGetRewardButton;
    public UILabel lblExchageLimit;
    public GameObject objExchangeLimit;
    public ButtonComponent buttonComponent;
    public BoxCollider bannerCollider;
    public BoxCollider buttonCollider;
    [SerializeField]
    private UISprite dateSprite;
    [SerializeField]
    private Color[] spriteColors;

    public int eventId { get; private set; }

    public void Init(int eventId, DateTime openDate, DateTime closeDate, APP_DEFINE.EVENT.REWARD_TYPE type)
    {
        this.eventId = eventId;
        var bannerName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.BANNER_SHOP_EVENT], eventId);
        this.bannerImage.LoadImageName(bannerName);
        // The limit label is written only between openDate and closeDate; outside that window it
        // keeps whatever text it already had.
        if (AppDateTime.IsWithIn(openDate, closeDate)){
            // The close date is converted before being formatted as yyyy/MM/dd HH:mm. The reward
            // type then picks the exchange, box gacha or common wording.
            closeDate = closeDate.ConvertFromLanguage();
            string limitDateMsg;
            switch (type)
            {
                case APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE:
                    limitDateMsg = string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_OPEN_LIMIT, closeDate.ToString("yyyy/MM/dd HH:mm"));
                    break;
                case APP_DEFINE.EVENT.REWARD_TYPE.BOX_GACHA:
                    limitDateMsg = string.Format(MST_MESSAGE.BOX_GACHA.OPEN_LIMIT, closeDate.ToString("yyyy/MM/dd HH:mm"));
                    break;
                default:
                    limitDateMsg = string.Format(MST_MESSAGE.COMMON.OPEN_LIMIT, closeDate.ToString("yyyy/MM/dd HH:mm"));
                    break;
            }
            UtilComponent.SetLabel(this.lblExchageLimit, limitDateMsg);
        }
        UtilComponent.SetLabel(this.lblGetRewardButton, MST_MESSAGE.PAST_EVENT.GET_REWARD_BUTTON);
        // The reward type's numeric value indexes spriteColors; e.g. a type value of 2 needs at
        // least three colours, otherwise the tint is left unchanged.
        var t = (int)type;
        if (null != dateSprite && null != spriteColors && t < spriteColors.Length)
        {
            dateSprite.color = spriteColors[t];
        }
        ViewPreped();
    }

    public void OnGetReward()
    {
        var param = new Dictionary<object, object>();
        param.Add("event_id", this.eventId);
        // The request sends event_id as its only parameter and calls SuccessGetReward when it
        // succeeds.
        var api = new ApiAccess("event/reward/index", param, SuccessGetReward);
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void SuccessGetReward(Access access, AppData appData)
    {
        // Only the yes button gets a callback, which moves to the mail screen.
        var callback = new DialogController.ButtonEvent (_ => {
            AppMgrs.scene.Next(new MailDisplayOption(), true);
        });


        DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MESSAGE_DEFINE.EVENT.EVENT_GET_REWARD)
            .SetDecideButton(MST_MESSAGE.BUTTON.YES,
                APP_DEFINE.SE_ID.DONE,
                callback)
            .SetCancelButton(MST_MESSAGE.BUTTON.NO);
        // The label switches to the got-reward text and both colliders are disabled right after
        // the dialog is shown, so the banner and its button stop taking taps.
        UtilComponent.SetLabel(this.lblGetRewardButton, MST_MESSAGE.PAST_EVENT.GOT_REWARD_BUTTON);
        UtilComponent.SetBoxCollider(this.bannerCollider, false);
        UtilComponent.SetBoxCollider(this.buttonCollider, false);
    }
}
