/*
 * Fills the medley event top screen with rankings, points, items, event period, stamina and reward
 * state, and forwards its buttons to MedleyEventTopPanelController. InitEventData must run first
 * because it stores the controller, API data and master data that the other methods read;
 * InitEventStamina then links the display to the page's shared EventStamina. Update polls the
 * recovery countdown every frame once stamina is initialised and redraws the stamina icons when
 * the count changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class MedleyEventTopSubViewer : ContentsBehaviour
{
    /// <summary>
    /// With {0:#,0} a value of 1234567 shows as 1,234,567, and strFormatRanking shows rank 12 as
    /// 12位.
    /// </summary>
    public string strPointFormat = "{0:#,0}";
    public string strFormatRanking = "{0:#,0}位";
    public string strZeroRanking = "----位";
    public string strHighScoreFormat = "{0:#,0}";
    public string strEventTarmFormat = "{0}〜{1}まで開催中";
    /// <summary>
    /// The ddd specifier prints the abbreviated day name of the current culture.
    /// </summary>
    public string strDateFormat = "MM/dd(ddd)HH:mm";
    public string strPageOpenTrigger = "pageOpen";

    public string strOverStaminaFormat = "+{0}";
    public string strRecoveryTime = "{0:D2}:{1:D2}";

    public UILabel lblPointRankingText;
    public UILabel lblPointRanking;
    public UILabel lblEventPoint;
    public UILabel lblScoreRankingText;
    public UILabel lblScoreRanking;
    public UILabel lblHighScore;
    public UILabel lblEventTarm;

    public GameObject eventEndMask;
    public UILabel lblGetReward;
    public BoxCollider rewardButtonCollider;

    public UITweener[] twButtons = new UITweener[0];
    public Animator topPageAnimator;

    public List<UISprite> sprStaminaList;
    public UILabel lblOverStamina;
    public UILabel lblRecoverTime;

    public List<EventItemDataView> eventItemList;


    /// <summary>
    /// 報酬を受けれるかどうか入れる場所
    /// </summary>
    public GameObject objRewardRoot;

    MstEventData eventData;
    MedleyEventTopPanelController eventController;

    MedleyTopEventApiData eventApiData;

    /// <summary>
    /// Last stamina value drawn; UpdateRecoverTime compares against it so the icons are redrawn
    /// only on change.
    /// </summary>
    int eventStamina;
    MedleyEventPageController medleyPageController;
    /// <summary>
    /// Stays false until InitEventStamina has run, which keeps Update from reading
    /// medleyPageController before it is assigned.
    /// </summary>
    bool isEndStaminaInit;

    public void Update()
    {
        UpdateRecoverTime();
    }

    /// <summary>
    /// イベント内容の初期化.
    /// </summary>
    /// <param name="eventData"></param>
    public void InitEventData(MedleyTopEventApiData eventApiData, MstEventData eventData, MedleyEventTopPanelController eventController)
    {
        this.eventController = eventController;
        this.eventApiData = eventApiData;
        this.eventData = eventData;

        // The reward root is shown only when isOpenDate is false.
        SetActive(objRewardRoot, !this.eventData.isOpenDate);

        SetRankingInfo(eventApiData);

        SetItemHaving();

        SetEventTarm(eventData);
    }

    public void InitEventStamina()
    {
        medleyPageController = AppMgrs.page.CurrentPage as MedleyEventPageController;

        // The higher of the API stamina and the page's current stamina wins, together with its
        // change date: API 3 against page 5 keeps 5 and the page's date, while on a tie the API
        // values are used.
        int life = eventApiData.stamina;
        var date = eventApiData.changeStaminaDate;

        if (eventApiData.stamina < medleyPageController.eventStamina.stamina)
        {
            life = medleyPageController.eventStamina.stamina;
            date = medleyPageController.eventStamina.changeStaminaDate;
        }

        medleyPageController.eventStamina.Init(eventData.eventId, life, date);

        // MusicInterface is given the same EventStamina object this viewer displays.
        MusicInterface.Instance.stamina = medleyPageController.eventStamina;

        // Set before the first draw so Update starts polling from the next frame.
        isEndStaminaInit = true;

        eventStamina = medleyPageController.eventStamina.stamina;
        DisplayStamina(eventStamina);
        UpdateRecoverTime();
    }

    public void InitGetRewardButton()
    {
        // ALREADY shows the received label and disables the button's collider, STILL only changes
        // the label, and any other value leaves both as they are.
        if (eventApiData.isRewardGet == APP_DEFINE.EVENT.EVENT_REWARD.ALREADY)
        {
            SetLabel(lblGetReward, MESSAGE_DEFINE.EVENT.GET_REWARD_ALREADY);
            SetBoxCollider(rewardButtonCollider, false);
        }
        else if (eventApiData.isRewardGet == APP_DEFINE.EVENT.EVENT_REWARD.STILL)
        {
            SetLabel(lblGetReward, MESSAGE_DEFINE.EVENT.GET_REWARD_STILL);
        }
    }

    public void InitAnimator()
    {
        if (topPageAnimator != null)
        {
            AppDebug.Log("SetTrigger");
            topPageAnimator.SetTrigger(strPageOpenTrigger);
        }
    }

    public void InitButtons()
    {
        eventController.ResetTweens(twButtons);
    }

    /// <summary>
    /// ランキング情報の反映.
    /// </summary>
    /// <param name="eventApiData"></param>
    private void SetRankingInfo(MedleyTopEventApiData eventApiData)
    {
        // A rank of zero or below means no rank and shows strZeroRanking.
        if (eventApiData.userRanking > 0)
        {
            SetLabel(lblPointRanking, string.Format(strFormatRanking, eventApiData.userRanking));
        }
        else
        {
            SetLabel(lblPointRanking, strZeroRanking);
        }
        if (eventApiData.userHighScoreRanking > 0)
        {
            SetLabel(lblScoreRanking, string.Format(strFormatRanking, eventApiData.userHighScoreRanking));
        }
        else
        {
            SetLabel(lblScoreRanking, strZeroRanking);
        }
        SetLabel(lblEventPoint, string.Format(strPointFormat, eventApiData.eventPoint));
        SetLabel(lblHighScore, string.Format(strHighScoreFormat, eventApiData.eventTotalHighScore));
    }

    /// <summary>
    /// アイテムの情報更新
    /// </summary>
    void SetItemHaving()
    {
        IDictionary<int, UserEventItemData> userItemList = Cache.user.eventItemHaving;
        IDictionary<int, MstEventItemData> mstItemList = Cache.mst.GetEventItemFromEventId(eventData.eventId);

        // Items fill eventItemList in the order the master dictionary enumerates them, so the list
        // needs at least as many views as the event has items.
        int index = 0;
        foreach (var item in mstItemList)
        {
            if (userItemList.ContainsKey(item.Value.itemId))
            {
                eventItemList[index].InitEvnetItemData(item.Value, userItemList[item.Value.itemId]);
            }
            else
            {
                // Items the user does not hold get null user data.
                eventItemList[index].InitEvnetItemData(item.Value, null);
            }
            index++;
        }
    }


    /// <summary>
    /// イベント期間の更新
    /// </summary>
    void SetEventTarm(MstEventData eventData)
    {
        string strStart = eventData.openDate.ToString(strDateFormat);
        string strEnd = eventData.closeDate.ToString(strDateFormat);
        SetLabel(lblEventTarm, string.Format(strEventTarmFormat, strStart, strEnd));

        // After the period ends the end mask is shown and the reward button is set up; during the
        // period the reward button is left untouched.
        bool isEventOpen = AppDateTime.IsWithIn(eventData.openDate, eventData.closeDate);

        SetActive(eventEndMask, !isEventOpen);
        if (!isEventOpen)
        {
            InitGetRewardButton();
        }
    }

    /// <summary>
    /// スタミナ回復情報の更新（LIVE同様）
    /// </summary>
    void UpdateRecoverTime()
    {
        if (isEndStaminaInit == false)
        {
            return;
        }

        int recoveryTime = medleyPageController.eventStamina.lastRecoveryTime;
        // Minutes and seconds are padded to two digits: 125 seconds gives 02:05.
        SetLabel(lblRecoverTime, string.Format(strRecoveryTime, recoveryTime / 60, recoveryTime % 60));

        if (this.eventStamina != medleyPageController.eventStamina.stamina)
        {
            this.eventStamina = medleyPageController.eventStamina.stamina;
            DisplayStamina(this.eventStamina);
        }
    }

    void DisplayStamina(int stamina)
    {
        for (int i = 0; i < sprStaminaList.Count; i++)
        {
            // The first stamina icons are lit: with 5 icons and stamina 3, icons 0 to 2 are
            // active.
            var isActiveStamina = (i < stamina);
            SetActive(sprStaminaList[i], isActiveStamina);
        }

        // スタミナがMAX値以上だったら、"+"何某と表示する
        SetActive(lblOverStamina, false);
        // Stamina beyond the icon count appears as a plus label: 5 icons and stamina 7 shows all
        // icons and +2.
        if (stamina > sprStaminaList.Count)
        {
            SetActive(lblOverStamina, true);
            string text = string.Format(strOverStaminaFormat, stamina - sprStaminaList.Count);
            SetLabel(lblOverStamina, text);
        }
    }

    /// <summary>
    /// プレゼントボタンが押された時の処理
    /// </summary>
    public void OnGift()
    {
        // Buttons do nothing until InitEventData has set the controller.
        if (eventController != null)
        {
            if (isProcess) return;
            eventController.OnGift();
        }
    }

    /// <summary>
    /// 詳細ボタンが押された時の処理
    /// </summary>
    public void OnDetail()
    {
        if (eventController != null)
        {
            if (isProcess) return;
            eventController.OnDetailType(1);
        }
    }

    /// <summary>
    /// 曲選択ボタンが押された時の処理
    /// </summary>
    public void OnMusic()
    {
        if (eventController != null)
        {
            eventController.OnMusic();
        }
    }

    /// <summary>
    /// ポイントランキングボタンが押された時の処理
    /// </summary>
    public void OnPointRanking()
    {
        if (eventController != null)
        {
            eventController.OnPointRanking();
        }
    }

    /// <summary>
    /// スコアランキングボタンが押された時の処理
    /// </summary>
    public void OnScoreRanking()
    {
        if (eventController != null)
        {
            eventController.OnScoreRanking();
        }
    }

    /// <summary>
    /// 交換ボタンが押された時の処理
    /// </summary>
    public void OnExchange()
    {
        if (eventController != null)
        {
            eventController.OnExchange();
        }
    }

    /// <summary>
    /// 回復ボタンが押された時の処理
    /// </summary>
    public void OnCure()
    {
        if (eventController != null)
        {
            eventController.OnCureStamina();
        }
    }

    /// <summary>
    /// 報酬を受け取るボタン押されたときの処理
    /// </summary>
    public void OnGetReward()
    {
        // Only STILL sends the reward request; any other state ignores the tap.
        if (eventApiData.isRewardGet == APP_DEFINE.EVENT.EVENT_REWARD.STILL)
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            IDictionary<object, object> param = new Dictionary<object, object>() { { "event_id", eventData.eventId } };
            ApiAccess _ApiAccess = new ApiAccess("event/reward/index", param, SuccessGetReward);
            AppMgrs.access.AccessSet(_ApiAccess);
        }
    }

    private void SuccessGetReward(Access access, AppData appData)
    {
        ModalDisplayOption _opt = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD);
        _opt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;
        _opt.option["message"] = MESSAGE_DEFINE.MODAL.EVENT_GET_REWARD;
        _opt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _modalDispOpt =>
        {
            AppMgrs.scene.Next(new MailDisplayOption(), true);
        });
        AppMgrs.scene.ShowModal(_opt);

        // The button is disabled and relabelled once the request succeeds, so it cannot be pressed
        // again on this screen.
        SetBoxCollider(rewardButtonCollider, false);
        SetLabel(lblGetReward, MESSAGE_DEFINE.EVENT.GET_REWARD_ALREADY);
    }
}
