/*
 * Gallery character detail panel that can step to the previous or next character of a list handed
 * in through the display option. ViewActionPrep copies the character, user data and list, then
 * requests the user's arusal data. ViewPreped is called only from that request's success callback,
 * after arusal_max_chara_ids is stored; the max-button setup reads it later. ViewActionInstantiate
 * loads the detail data view once. NextCharaData and BackCharaData find the current index in
 * charaList and call SetCharaDetail, which rebinds the existing views to the neighbour in place.
 * Shadow sprites on the next and back buttons mark the ends of the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ギャラリーのキャラ詳細
/// </summary>
public class GalleryCharaDetailPanelController : BaseDetailPanelController
{
	/// <summary>
	/// Loaded once in ViewActionInstantiate; SetCharaDetail re-initialises this same instance on
	/// every navigation instead of loading a new one.
	/// </summary>
	protected GalleryCharaDetailDataView charaDetailDataView;
    public UnityEngine.GameObject backBtnObj;
    public UnityEngine.GameObject nextBtnObj;
	/// <summary>
	/// A shadow is active when there is no further character in its direction, for example the next
	/// shadow at the last index.
	/// </summary>
	public UISprite nextBtnShdow;
	public UISprite backBtnShdow;

	/// <summary>
	/// Response node from user/gallery/arusal/index. It is queried by character id as a string, and
	/// a present key turns the max button off.
	/// </summary>
	AppData arusalMaxCharaIds;

	/// <summary>
	/// Only assigned in SetCharaDetail: true when the style has a scenario type or an avatar item.
	/// TapCharaImage reads it to decide whether next and back stay visible.
	/// </summary>
	private bool enableSwitchButton;

	private GalleryCharaDetailPanelDisplayOption charaDetailDispOpt
	{
		get{
			return this.prefabDispOpt as GalleryCharaDetailPanelDisplayOption;
		}
	}

	//前後のキャラを入れておくリスト
	private List<ViewCharaData> charaList = new List<ViewCharaData>();

	protected override void ViewActionPrep ()
	{
		// These values must be copied before instantiation, which reads all three.
		this.viewCharaData = this.charaDetailDispOpt.viewCharaData;
		this.userCharaData = this.charaDetailDispOpt.userCharaData;
		this.charaList = this.charaDetailDispOpt.charaList;

		//ユーザーのアルサルリミットを取りに行く
		this.ApiGetUserArusalData();
	}

	protected override void ViewActionInstantiate() {
		// Example: with 5 entries, index 4 shows the next shadow and index 0 shows the back
		// shadow. A single-entry list shows both.
		UtilComponent.SetActive(this.nextBtnShdow, this.GetCurrentCharaIndex() == (this.charaList.Count - 1));
		UtilComponent.SetActive(this.backBtnShdow, this.GetCurrentCharaIndex() == 0);

        // The detail view is named by the character id string and parented under trDetailParent.
        this.charaDetailDataView = PrefabBehaviour.Load<GalleryCharaDetailDataView>(PREFAB_PATH.PARTS.CHARA.GALLERY_DETAIL_DATA_VIEW, this.trDetailParent, this.viewCharaData.MCharaData.charaId.ToString());
        this.charaDetailDataView.Init(this.viewCharaData);
		// The max button is enabled only when the character id is absent from arusalMaxCharaIds.
		this.charaDetailDataView.SetMaxButton(!arusalMaxCharaIds.ContainsKey(viewCharaData.MCharaData.charaId.ToString()));
        this.charaDetailDataView.ViewWillApper(null);
		{
			// The switch root shows only for a character the user owns; a null userCharaData
			// counts as not owned.
			bool isOwn = ( this.userCharaData != null && this.userCharaData.isOwnUserChara );
			UtilComponent.SetActive(this.switchButton.SwitchObjectRoot, isOwn);
		}
		this.ViewCardData();
		this.charaCardDataView.broochObject.SafeActive(false);
		base.ViewActionInstantiate ();
	}

	private void ApiGetUserArusalData()
	{
		IDictionary<object, object> paramDic = new Dictionary<object, object>();

		ApiAccess access = new ApiAccess("user/gallery/arusal/index", paramDic, this.ApiSuccessGetUserArusalData, this.ApiErrorViewApper);
		AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessGetUserArusalData(Access access, AppData resultData)
	{
		// Stores the action / arusal_max_chara_ids node before ViewPreped, so the max-button
		// checks can read it.
		arusalMaxCharaIds = resultData["action"]["arusal_max_chara_ids"];
		this.ViewPreped();
	}

	protected override void ViewActionWillApper() {
		// The switch root is forced visible on appearing, regardless of the ownership check made
		// during instantiation.
		UtilComponent.SetActive(this.switchButton.SwitchObjectRoot, true);
		base.ViewActionWillApper();
	}

	/// <summary>
	/// 次のキャラへ
	/// </summary>
	public void NextCharaData()
	{
		int currentCharaIndex = GetCurrentCharaIndex();
		// At the last entry nothing happens: no sound and no change.
		if(currentCharaIndex == (this.charaList.Count - 1))
		{
			return;
		}

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// The next shadow turns on when moving onto the last entry. With 5 entries, stepping from
		// index 3 (Count - 2) to 4 shows it. Moving forward always leaves the back shadow off.
		this.nextBtnShdow.gameObject.SetActive( currentCharaIndex == (this.charaList.Count - 2) );
		this.backBtnShdow.gameObject.SetActive(false);
		this.SetCharaDetail(this.charaList[currentCharaIndex + 1]);
	}

	/// <summary>
	/// 前のキャラへ
	/// </summary>
	public void BackCharaData()
	{
		int currentCharaIndex = GetCurrentCharaIndex();
		if(currentCharaIndex == 0)
		{
			return;
		}

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		this.nextBtnShdow.gameObject.SetActive(false);
		// The back shadow turns on only when stepping from index 1 onto index 0.
		this.backBtnShdow.gameObject.SetActive(currentCharaIndex == 1);
		this.SetCharaDetail(this.charaList[currentCharaIndex - 1]);
	}

	/// <summary>
	/// 現在のキャラデータ番号
	/// </summary>
	int GetCurrentCharaIndex()
	{
		// A match needs both charaId and IsSecret, so secret and normal entries of one character
		// are distinct. When nothing matches, the result is 0, the same as the first entry.
		var index = 0;
		for (int i = 0; i < this.charaList.Count; i++) {
			var v = this.charaList [i];
			if (v.MCharaData.charaId == this.viewCharaData.MCharaData.charaId &&
				v.IsSecret == this.viewCharaData.IsSecret) {
				index = i;
				break;
			}
		}
		return index;
	}


	/// <summary>
	/// キャラ数字のセット、UI関連処理
	/// </summary>
	void SetCharaDetail(ViewCharaData _viewChara)
	{
		// Removes only the first child of the episode list parent, if there is one.
		if (this.trEpisodeListParent.childCount != 0)
		{
			GameObject.Destroy(this.trEpisodeListParent.GetChild(0).gameObject);
		}

		this.viewCharaData = _viewChara;

		this.charaDetailDataView.Init(this.viewCharaData);
		this.charaDetailDataView.SetMaxButton(!arusalMaxCharaIds.ContainsKey(viewCharaData.MCharaData.charaId.ToString()));
		this.charaCardDataView.InitMaster(this.viewCharaData);
		this.charaCardDataView.broochObject.SafeActive(false);

		// True when scenarioType is not NONE or avatarItemId is nonzero.
		enableSwitchButton = this.viewCharaData.MCharaData.mstCharaStyle.scenarioType != APP_DEFINE.CHARA.STYLE_SCENARIO_TYPE.NONE || this.viewCharaData.MCharaData.mstCharaStyle.avatarItemId != 0;

		this.switchButton.gameObject.SetActive(enableSwitchButton);
		if (enableSwitchButton)
		{
			this.switchButton.QuickViewIcon();
		}

		this.InitChatButton();

		// The avatar detail is shown only when the avatar item id exists in the master cache.
		if (Cache.mst.AvatarItem.ContainsKey(this.viewCharaData.MCharaData.mstCharaStyle.avatarItemId))
		{
			this.ViewAvatarDetail();
		}

		// The UR image is reloaded only for characters at UR rarity or above, and only when
		// URCharaView is present.
		if (this.viewCharaData.MCharaData.isRarityOverUR && this.URCharaView != null)
		{
			this.URCharaView.LoadCharaImage(this.viewCharaData.MCharaData.charaId, this.viewCharaData.IsSecret);
		}

		{
			// The movie object shows only when AnimationType equals 2. The episode state is reset
			// to closed for the new character.
			bool isMovie = (this.viewCharaData.MCharaData.mstCharaStyle.AnimationType == 2);
			this.urMovieAnimationObject.SafeActive(isMovie);
			this.isEpisodeOpen = false;
		}
	}

	public override  void TapCharaImage()
	{
		// Taps are ignored while isProcess is set.
		if (this.isProcess)
		{
			return;
		}

		base.TapCharaImage();

		// On the card detail step, or when switching is disabled, next and back follow
		// isSimpleHide. On any other step they are hidden.
		if (this.switchButton.CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL || !this.enableSwitchButton)
		{
			this.nextBtnObj.SetActive(!this.isSimpleHide);
			this.backBtnObj.SetActive(!this.isSimpleHide);
		}
		else
		{
			this.nextBtnObj.SetActive(false);
			this.backBtnObj.SetActive(false);
		}
	}

	public override void SwitchViewPanel()
	{
		if (this.isProcess)
		{
			return;
		}
		// Visibility is based on NextStep, the step being switched to, because the base switch has
		// not run yet.
		this.nextBtnObj.SetActive(this.switchButton.NextStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL);
		this.backBtnObj.SetActive(this.switchButton.NextStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL);
		base.SwitchViewPanel();
	}

}
