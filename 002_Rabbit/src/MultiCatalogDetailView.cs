/*
 * Shows the detail screen for one chara entry of a multi-catalog item. SetData stores the entry
 * and two callbacks, fills the card view, the chara detail and the button labels, and registers
 * SwitchView with the switch button. Each switch fades out the panel for the button's CurrentStep
 * and fades in the panel for its NextStep through PlayTweenAlpha. The chat, TV and avatar steps
 * also build their sub-view, and the chat and TV views are fetched from the server on their first
 * visit. While a request is pending, switchButton.Process is true and OnSelect, OnViewAdditional
 * and OnHide return without acting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Rabbit.Hall;

/// <summary>
/// マルチカタログ詳細画面
/// </summary>
public class MultiCatalogDetailView : PrefabBehaviour
{
	[SerializeField, DisplayName("カード")]
	private CharaCardDataView cardDataView;

    [SerializeField, DisplayName("キャラ詳細")]
    private MultiCatalogCharaDetailView charaDetail;

    [SerializeField, DisplayName("ボタン整列用グリッド")]
    private UIGrid buttonGrid;

    [SerializeField, DisplayName("セット内容を見るボタン")]
    private GameObject additionalItemButton;

    [SerializeField, DisplayName("決定ボタン文言")]
    private UILabel decideButtonLabel;

    [SerializeField, DisplayName("セット内容を見るボタン文言")]
    private UILabel additionalItemButtonLabel;

    [SerializeField, DisplayName("詳細切り替えボタン")]
    private CharaDetailSwitchButton switchButton;

	[SerializeField, DisplayName("詳細パネルのアニメーション用Tween")]
	public TweenAlpha detailTween;

    [SerializeField, DisplayName("エピソードパネルのアニメーション用Tween")]
    public TweenAlpha episodeTween;

    [SerializeField, DisplayName("アバターパネルのアニメーション用Tween")]
    public TweenAlpha avaterTween;

    /// <summary>
    /// SetData fills these fields. charaData wraps the master chara row for the entry's CharaId
    /// together with the entry's IsSecret flag.
    /// </summary>
    private MstMultiCatalogCharaData catalogCharaData;
    private ViewCharaData charaData;
    private Action hideCallback;
    private Action<MstMultiCatalogCharaData> selectCallback;

    /// <summary>
    /// These sub-views are created lazily on the first visit to their step and then kept. For the
    /// chat and TV views, a non-null value is what stops the API methods from sending the request
    /// again.
    /// </summary>
    private EpisodeListDataView episodeListDataView;
    private CharaStoryListDataView charaStoryListDataView;
    private CharaAvatarDetailDataView charaAvatarDetailDataView;

    /// <summary>
    /// ビューの表示終了後に呼ばれるメソッド
    /// </summary>
    protected override void ViewActionWillApper()
    {
        // Pops up the switch button's icon before this view reports that it has appeared.
        this.switchButton.PopUpIcon();
        this.ViewDidApper();
    }

    /// <summary>
    /// 表示するデータを設定する
    /// </summary>
    public void SetData(MstMultiCatalogCharaData _catalogData, Action _hideCallback, Action<MstMultiCatalogCharaData> _selectCallback)
    {
        this.catalogCharaData = _catalogData;
        this.hideCallback = _hideCallback;
        this.selectCallback = _selectCallback;
        // The entry's CharaId is used directly as a key into the master chara table, so it must be
        // present there.
        this.charaData = new ViewCharaData(Cache.mst.chara[_catalogData.CharaId], _catalogData.IsSecret);
        this.cardDataView.InitMaster(this.charaData);
        this.charaDetail.Init(_catalogData);
        // Uses the catalog entry's own Name when it is non-empty, and otherwise the master chara
        // name. The result is formatted into the decide button's message.
        string charaName = !string.IsNullOrEmpty(_catalogData.Name) ? _catalogData.Name : this.charaData.MCharaData.name;
        UtilComponent.SetLabel(this.decideButtonLabel, string.Format(MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_BUTTON, charaName));
        UtilComponent.SetLabel(this.additionalItemButtonLabel, MST_MESSAGE.MULTI_CATALOG.SHOW_ADDITIONAL_ITEM);
        // The set-contents button is active only when the entry has at least one additional item.
        // Reposition then recomputes the grid layout after that visibility change.
        UtilComponent.SetActive(this.additionalItemButton, _catalogData.AdditionalItem.Count > 0);
        this.buttonGrid.Reposition();
        // Registers SwitchView as the callback for the switch button, so every panel change goes
        // through SwitchView.
        this.switchButton.Init(charaData.MCharaData, SwitchView);
    }

	/// <summary>
	/// 表示切り替え
	/// </summary>
	private void SwitchView()
    {
		// NextStep decides which panel comes in. Chat and TV both use episodeTween, the avatar
		// step uses avaterTween, and card detail uses detailTween with no callback. The outgoing
		// panel comes from GetDisplayTween, which reads CurrentStep.
		switch(this.switchButton.NextStep)
        {
		case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT:
                this.PlayTweenAlpha(this.GetDisplayTween(), this.episodeTween, this.ApiScenarioEpisodeList);
            break;
		case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV:
                this.PlayTweenAlpha(this.GetDisplayTween(), this.episodeTween, this.ApiScenarioStoryList);
            break;
		case APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL:
                this.PlayTweenAlpha(this.GetDisplayTween(), this.avaterTween, this.ViewAvatarDetail);
            break;
		case APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL:
                this.PlayTweenAlpha(this.GetDisplayTween(), this.detailTween);
            break;
		}
    }

    /// <summary>
    /// エピソード一覧の取得
    /// </summary>
    private void ApiScenarioEpisodeList()
    {
        // Only the first visit sends the request, and later visits keep the view already built.
        // Process stays true until the success handler or the error lambda clears it, so the
        // view's buttons are ignored in the meantime.
        if (this.episodeListDataView == null)
        {
            this.switchButton.Process = true;
            Dictionary<object, object> sendData = new Dictionary<object, object>()
                {
                    {"chara_style_id", this.charaData.MCharaData.charaStyleId},
                };
            ApiAccess apiAccess = new ApiAccess("scenario/episode/list/index", sendData, this.ApiSuccessScenarioEpisodeList, (Access _access) =>
                {
                    this.switchButton.Process = false;
                });
            AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
        }
    }

    /// <summary>
    /// キャラ台詞一覧の取得
    /// </summary>
    private void ApiSuccessScenarioEpisodeList(Access access, AppData appData)
    {
        this.switchButton.Process = false;
        // The list is read from action.episode_list in the response. The view is parented under
        // episodeTween's transform so it fades together with that panel.
        AppData res = appData["action"]["episode_list"];
        this.episodeListDataView = PrefabBehaviour.Load<EpisodeListDataView>(PREFAB_PATH.PARTS.CHARA.EPISODE_LIST_DATA_VIEW, this.episodeTween.transform);
        this.episodeListDataView.MulticatalogInit(this.charaData, res);
        this.episodeListDataView.ViewWillApper();
    }

    /// <summary>
    /// ストーリー一覧の取得
    /// </summary>
    private void ApiScenarioStoryList()
    {
        if (this.charaStoryListDataView == null)
        {
            this.switchButton.Process = true;
            Dictionary<object, object> sendData = new Dictionary<object, object>()
                {
                    {"chara_style_id", this.charaData.MCharaData.charaStyleId},
                };
            ApiAccess apiAccess = new ApiAccess("scenario/story/list/index", sendData, this.ApiSuccessScenarioStoryList, (Access _access) =>
                {
                    this.switchButton.Process = false;
                });
            AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
        }
    }

    /// <summary>
    /// キャラストーリー取得
    /// </summary>
    private void ApiSuccessScenarioStoryList(Access access, AppData appData)
    {
        this.switchButton.Process = false;
        // The story response is read from the same action.episode_list key as the episode
        // response, and the view is parented under the same episodeTween.
        AppData res = appData["action"]["episode_list"];
		this.charaStoryListDataView = PrefabBehaviour.Load<CharaStoryListDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_STORY_LIST_DATA_VIEW, this.episodeTween.transform);
		this.charaStoryListDataView.CatalogInit(this.charaData.MCharaData, res);
		this.charaStoryListDataView.ViewWillApper();
    }

    /// <summary>
    /// アバター詳細
    /// </summary>
    protected void ViewAvatarDetail()
    {
        // The avatar view is loaded once, but the avatar is fetched from AvatarCache and the view
        // is re-initialised on every visit to this step.
        if (this.charaAvatarDetailDataView == null)
        {
            this.charaAvatarDetailDataView = PrefabBehaviour.Load<CharaAvatarDetailDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_AVATAR_DETAIL_DATA_VIEW, this.avaterTween.transform);
        }
        int avatarItemId = charaData.MCharaData.mstCharaStyle.avatarItemId;
        AvatarCache.GetInstance().GetAvatar<SpineResource>(avatarItemId, (SpineResource spineResource) =>
             {
                 // Re-checks the chara's current avatar item id, so a callback that arrives for an
                 // id the chara no longer has does not initialise the view.
                 if (avatarItemId == this.charaData.MCharaData.mstCharaStyle.avatarItemId)
                 {
                     this.charaAvatarDetailDataView.Init(avatarItemId, spineResource, true);
                     this.charaAvatarDetailDataView.ViewWillApper();
                 }
             });
    }

    /// <summary>
    /// 画面表示 TweenAlpha アニメーション用(前のViewを入力の必要あり）
    /// </summary>
    /// <param name="_current">現在表示中のViewはTweenAlpha</param>
    /// <param name="_next">次へ切り替えたいViewのTweenAlpha</param>
    private void PlayTweenAlpha(TweenAlpha _current, TweenAlpha _next, Action _callBack = null)
    {
        // Old handlers are cleared first so that repeated switches do not stack callbacks. The
        // chain is: _current plays forward, its finish starts _next in reverse, and _next's finish
        // re-enables the switch collider. If the current step is then the avatar step, the avatar
        // idle is also resumed.
        _current.onFinished.Clear();
        _next.onFinished.Clear();
        _current.SetOnFinished(_next.PlayReverse);
        _next.SetOnFinished(() =>
            {
                UtilComponent.SetBoxCollider(this.switchButton.SwitchBoxCollider, true);
                if (this.charaAvatarDetailDataView != null && this.switchButton.CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL)
                {
                    this.charaAvatarDetailDataView.ToggleIdol(true);
                }
            });
        _current.PlayForward();
        // When heading to card detail, the avatar idle stops at once instead of waiting for the
        // tweens to finish.
        if (this.charaAvatarDetailDataView != null && this.switchButton.NextStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL)
        {
            this.charaAvatarDetailDataView.ToggleIdol(false);
        }
        // The callback runs right after the first tween starts, not after the fade completes. The
        // sub-view can therefore load while the panels are still animating.
        if (_callBack != null)
        {
            _callBack();
        }
    }

    /// <summary>
    /// 表示切り替え
    /// 現在のステップからどのViewを使うべきか判別する
    /// </summary>
    private TweenAlpha GetDisplayTween()
    {
        // Any step outside these four leaves null, so PlayTweenAlpha depends on CurrentStep always
        // being one of them.
        TweenAlpha tween = null;
        switch (this.switchButton.CurrentStep)
        {
            case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT:
            case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV:
                tween = this.episodeTween;
                break;
            case APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL:
                tween = this.avaterTween;
                break;
            case APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL:
                tween = this.detailTween;
                break;
        }
        return tween;
    }

    /// <summary>
    /// マルチカタログキャラを選択ボタン押下
    /// </summary>
    public void OnSelect()
    {
        // Ignored while an episode or story list request is in flight.
        if (this.switchButton.Process)
        {
            return;
        }
        // Passes how many of the catalog's ItemId the user holds, so useItemHaving must contain an
        // entry for that item. selectCallback runs only when the decide button is pressed, and the
        // cancel button just closes the dialog.
        DialogController dialog = DialogManager.Show<MultiCatalogItemSelectDialogController>(false).SetData(this.catalogCharaData, Cache.user.useItemHaving[this.catalogCharaData.ItemId].itemCount);
        dialog.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE,
            APP_DEFINE.SE_ID.DONE,
            (args) =>
            {
                this.selectCallback(this.catalogCharaData);
            }).SetCancelButton(MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_RESELECT, APP_DEFINE.SE_ID.CANCEL);
    }

    /// <summary>
    /// セット内容を見るボタン押下
    /// </summary>
    public void OnViewAdditional()
    {
        if (this.switchButton.Process)
        {
            return;
        }
        // Lists the entry's additional items in a dialog and changes nothing else.
        DialogManager.Show<CatalogItemListDialog>(false).SetData(this.catalogCharaData.AdditionalItem);
    }

    /// <summary>
    /// 閉じるボタン押下
    /// </summary>
    public void OnHide()
    {
        if (this.switchButton.Process)
        {
            return;
        }
        // Ignored while a list request is in flight, like the other buttons.
        this.hideCallback();
    }
}
