/*
 * Result dialog for the run minigame, with two modes chosen by the modalType argument. Mode 1
 * shows a status view: ending clear marks come from the user's KVS and best score, play count and
 * item totals come from the list API. Mode 2 posts the run just played to the result API, then
 * shows the best score and animates the score count-up. In both modes, ViewPreped is called from
 * the server callback or the error handler, so preparation finishes only after the response.
 * Tapping first skips the count-up, then opens the ending dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RunGameResultDialog : BaseDialogController
{
    [SerializeField] public UILabel lblResultBestScore;
    [SerializeField] public CountUpLabel lblResultScoreCount;
    [SerializeField] private UILabel lblStatusED01;
    [SerializeField] private UILabel lblStatusED02;
    [SerializeField] private UILabel lblBestScore;
    [SerializeField] private UILabel lblPlayCount;
    [SerializeField] private UILabel lblItemCount;
    [SerializeField] private UILabel lblSubItemCount;
    [SerializeField] private GameObject statusObj;
    [SerializeField] private GameObject resultObj;
    [SerializeField] private GameObject scoreUpIcon;
    [SerializeField] private GameObject successObj;
    [SerializeField] private GameObject errorObj;

    [SerializeField]
    private UILabel scoreTitle;
    [SerializeField]
    private UILabel getItem;
    [SerializeField]
    private UILabel itemSpoon;
    [SerializeField]
    private UILabel itemPudding;
    [SerializeField]
    private UILabel[] bestScores;
    [SerializeField]
    private UILabel playCount;
    [SerializeField]
    private UILabel[] totals;
    [SerializeField]
    private UILabel[] endings;
    [SerializeField]
    private UILabel accessError;
    [SerializeField]
    private UILabel back;

    /// <summary>
    /// The bracketed prefix is an NGUI color tag, so the label shows the text in that color.
    /// </summary>
    private const string NOT_CLEAR = "[777777FF]NOT CLEAR";
    private const string CLEAR = "[ED5298FF]CLEAR!!";
    /// <summary>
    /// Groups thousands, e.g. 1234567 is shown as "1,234,567".
    /// </summary>
    private const string COUNT_FORMAT = "{0:#,0}";

    /// <summary>
    /// Filled by SetData. Score, item counts and endingType are used by mode 2 and by the tap
    /// handler.
    /// </summary>
    private int modalType;
    private int score;
    private int itemCount;
    private int subItemCount;
    private int endingType;

    // ------------------------------------------
    // DialogController

    public override string Path
    {
        get { return "Prefabs/Dialog/RunGame/RunGameResultDialog"; }
    }

    /// <summary>
    /// Arguments are read by position: mode, score, item count, sub item count, ending type.
    /// </summary>
    public override DialogController SetData(params object [] args)
    {
        modalType = GetArgs<int>(0, args);
        score = GetArgs<int>(1, args);
        itemCount = GetArgs<int>(2, args);
        subItemCount = GetArgs<int>(3, args);
        endingType = GetArgs<int>(4, args);
        return this;
    }

    protected override void ViewActionPrep()
    {
        // Any other modalType activates neither view and sends no request, so nothing here calls
        // ViewPreped.
        switch (modalType) {
            case 1:
                UtilComponent.SetActive(statusObj, true);
                SetMessage();
                GetRunGameScore();
                break;

            case 2:
                UtilComponent.SetActive(resultObj, true);
                SetRunGameResult(score, itemCount, subItemCount);
                break;
        }
        // These static labels are set at once, before any server response arrives.
        scoreTitle.SetLabel(MST_MESSAGE.RUN_GAME.SCORE);
        getItem.SetLabel(MST_MESSAGE.RUN_GAME.GET_ITEM);
        itemSpoon.SetLabel(MST_MESSAGE.RUN_GAME.ITEM_SPOON);
        itemPudding.SetLabel(MST_MESSAGE.RUN_GAME.ITEM_PUDDING);
        foreach (var label in bestScores)
        {
            label.SetLabel(MST_MESSAGE.RUN_GAME.BEST_SCORE);
        }
        playCount.SetLabel(MST_MESSAGE.PROFILE.PLAY_COUNT);
        foreach (var label in totals)
        {
            label.SetLabel(MST_MESSAGE.LOOP_EVENT.TOTAL);
        }
        for (int i = 0; i < endings.Length; i++)
        {
            // Each ending label gets ENDING followed by its one-based index, so the first gets
            // ENDING + "1".
            endings[i].SetLabel(MST_MESSAGE.RUN_GAME.ENDING + (i + 1));
        }
        accessError.SetLabel(MST_MESSAGE.RUN_GAME.ACCESS_ERROR);
        back.SetLabel(MST_MESSAGE.BUTTON.BACK);
    }

    // ------------------------------------------
    // Private Function

    private void SetMessage()
    {

        string ed1State = String.Empty;
        // Effect id 2 drives the first ending label and id 3 the second.
        bool flg = Cache.kvsUser.IsLookedRunGameClearEffect(2);
        if (flg) {
            ed1State = CLEAR;
        } else {
            ed1State = NOT_CLEAR;
        }
        UtilComponent.SetLabel(lblStatusED01, ed1State);

        string ed2State = String.Empty;
        flg = Cache.kvsUser.IsLookedRunGameClearEffect(3);
        if (flg) {
            ed2State = CLEAR;
        } else {
            ed2State = NOT_CLEAR;
        }
        UtilComponent.SetLabel(lblStatusED02, ed2State);
    }

    private void SetRunGameResult(int score, int item_count, int sub_item_count)
    {
        // These keys form the request parameters for the result API.
        var action = new Dictionary<object, object>() {
            { "score", score },
            { "item_count", item_count },
            { "sub_item_count", sub_item_count }
        };
        
        var api = new ApiAccess("event/minigame/run/result/index", action,
            (ServerAccess access, AppData resultData) => {
            UtilComponent.SetActive(successObj, true);
            UtilComponent.SetActive(errorObj, false);
            
            AppData action1 = resultData["action"];
            UtilComponent.SetActive(scoreUpIcon, false);
            // The icon is hidden first, so any flag value other than 1 leaves it hidden.
            if ((int)action1["score_up_flg"] == 1) {
                UtilComponent.SetActive(scoreUpIcon, true);
            }

            UtilComponent.SetLabel(lblResultBestScore, String.Format(COUNT_FORMAT, (int)action1["best_score"]));
            // Counts from 0 up to the locally submitted score. OnTapScreen checks this label's
            // isActive to skip the animation.
            lblResultScoreCount.InitCountUp(0, score, null);
            // The item counts shown are the local values passed in, not values from the response.
            UtilComponent.SetLabel(lblItemCount, item_count.ToString() + "個");
            UtilComponent.SetLabel(lblSubItemCount, sub_item_count.ToString() + "個");

            // The local play count rises only after a successful post.
            Cache.kvsUser.runGamePlayCount++;

            ViewPreped();

        }, ErrorResult);

        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
    }

    /// <summary>
    /// Swaps to the error view and still completes preparation, so the error view with its back
    /// button is shown.
    /// </summary>
    private void ErrorResult(Access access)
    {
        UtilComponent.SetActive(successObj, false);
        UtilComponent.SetActive(errorObj, true);

        ViewPreped();
    }

    private void GetRunGameScore()
    {
        // Sends no parameters, and no error handler is passed for this request.
        var api = new ApiAccess("event/minigame/run/list/index", (IDictionary<object, object>)null,
            (ServerAccess access, AppData resultData) => {

            AppData action1 = resultData["action"];
            // If run_data is missing, these labels keep their prefab text. The values arrive as
            // strings and go through int.Parse, which throws on non-numeric text.
            if (action1.ContainsKey("run_data")) {
                UtilComponent.SetLabel(lblBestScore, String.Format(COUNT_FORMAT, int.Parse((string)action1["run_data"]["score"])));

                var playCountLabel = String.Format(COUNT_FORMAT, int.Parse((string)action1["run_data"]["play_count"]));
                // The grouped count is followed by the COUNT unit, e.g. "1,234" plus that suffix.
                UtilComponent.SetLabel(lblPlayCount, playCountLabel + MST_MESSAGE.PROFILE.COUNT);
                UtilComponent.SetLabel(lblItemCount, String.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT,
                    int.Parse((string)action1["run_data"]["item_count"])));
                UtilComponent.SetLabel(lblSubItemCount, String.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT,
                    int.Parse((string)action1["run_data"]["sub_item_count"])));
            }

            ViewPreped();
        });

        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
    }

    // ------------------------------------------
    // Event Trigger

    public void OnTapScreen()
    {
        // Taps while isProcess is set are ignored.
        if (isProcess) return;

        // A tap during the count-up only finishes the animation, and a later tap continues.
        if (lblResultScoreCount.isActive) {
            lblResultScoreCount.SkipCountUp();
            return;
        }

        ProcessIncrement();

        // Passes the endingType received in SetData to the ending dialog.
        DialogManager.Show<RunGameEndingDialog>(false).SetData(endingType);
    }
    
    public void OnErrorButton()
    {
        // Leaves the dialog for the run game title panel.
        AppMgrs.scene.Next(new RunGameDisplayOption(), new RunGameTitlePanelDisplayOption(), true);
    }

    /// <summary>
    /// The empty body replaces the base back-button behavior, so the Android back key does nothing
    /// here.
    /// </summary>
    public override void OnAndroidBackButton()
    {
    }

}
