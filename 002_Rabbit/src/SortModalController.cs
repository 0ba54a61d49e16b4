/*
 * Runs the card sort and filter modal. Before display it either keeps the buttons already in the
 * prefab (CHARA layout) or builds one SortButton per entry of the gallery or scout list. It then
 * lights the buttons that match the priority, sort and filter values passed in the display
 * options. Tapping a generated sort button or pressing done reads which buttons are on, hides the
 * modal and hands the result to whichever callbacks the options carry. The character filter opens
 * a second modal, and each of its outcomes reopens a fresh sort modal carrying the current
 * choices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static APP_DEFINE.SORT;

public class SortModalController : ModalController
{
	public UIGrid gridSortButtonParent;						// ソートボタン親

	public PriorityButton[] priorityBtns;					// 優先セルボタン
	public PriorityButton[] normalSortBtns;					// 通常ソートボタン

	public List<SortButton>	sortBtns;						// ソートボタン
	/// <summary>
	/// Copied from the display options on appear and used only to seed the rebuilt modal in
	/// CreateModalOption; the live choice is read from the button states instead.
	/// </summary>
	private CARD_SORT_TYPE priorityType;					// 選択中のソート
	private CARD_SORT_TYPE sortType;						// 選択中のソート
	/// <summary>
	/// When the modal opens in gallery mode, each entry becomes one generated button, in this
	/// order; the scout list below works the same way for scout mode.
	/// </summary>
	private CARD_SORT_TYPE[] gallerySortTypeList = {		// ギャラリーのソートリスト
		CARD_SORT_TYPE.CHARA_ID, CARD_SORT_TYPE.ATTRIBUTE, CARD_SORT_TYPE.RARE, CARD_SORT_TYPE.ID
	};
	private CARD_SORT_TYPE[] scoutSortTypeList = {			// スカウトのソートリスト
		CARD_SORT_TYPE.ID, CARD_SORT_TYPE.RARE, CARD_SORT_TYPE.SCOUT_POINT, CARD_SORT_TYPE.ATTRIBUTE
	};

	public PriorityButton[] filterBtns;						// フィルターボタン
	private CARD_FILTER_TYPE filterType;					// 選択中フィルター
	/// <summary>
	/// Character profile IDs for the CHARA_PROFILE_ID filter; it is emptied whenever a filter
	/// button is pressed and is passed as is to sortEndCallback.
	/// </summary>
	private ArrayList filterProfileIds;						// フィルターキャラ

	/// <summary>
	/// The modal must be opened with a SortModalDisplayOption, because the as-cast gives null
	/// otherwise and the members below dereference it.
	/// </summary>
	public SortModalDisplayOption	sortModalDispOpt {
		get { return prefabDispOpt as SortModalDisplayOption; }
	}

	//----------------------------------------------------------------
	//	共通処理
	//----------------------------------------------------------------

	//	パネル表示前処理　初期化済み　表示前
	protected override void ViewActionPrep()
	{
		// ソートボタンタイプの分岐
		APP_DEFINE.SORT.SORT_TYPE sortType = (APP_DEFINE.SORT.SORT_TYPE)sortModalDispOpt.option["sortModalType"];
		// The local sortType here is the modal layout (SORT_TYPE), not the CARD_SORT_TYPE field,
		// and the option is cast unchecked, so "sortModalType" must be present. CHARA uses the
		// buttons already in the prefab, while the other two layouts generate theirs and call
		// ViewPreped at the end of CreateSortButton.
		switch (sortType) {
		case APP_DEFINE.SORT.SORT_TYPE.CHARA:
			ViewPreped();
			break;

		// ギャラリー
		case APP_DEFINE.SORT.SORT_TYPE.GALLERY:
			CreateSortButton( this.gallerySortTypeList );
			break;

		// スカウト
		case APP_DEFINE.SORT.SORT_TYPE.SCOUT:
			CreateSortButton( this.scoutSortTypeList );
			break;
		}
	}

	//	ソートボタンの作成
	private void CreateSortButton( CARD_SORT_TYPE[] sortTypeList )
	{
		// Old children and the list are cleared together so that sortBtns matches exactly the
		// buttons under the grid, which ViewActionWillApper walks to highlight the current sort.
		UtilComponent.DestroyChildren( this.gridSortButtonParent.gameObject );
		this.sortBtns.Clear();
		foreach( CARD_SORT_TYPE sortType in sortTypeList ) {
			// Each prefab instance is named after the integer value of its sort type.
			SortButton sortButton = PrefabBehaviour.Load<SortButton>( PREFAB_PATH.PARTS.SORT.SORT_BUTTON_VIEW, this.gridSortButtonParent.transform, string.Format( "{0}", (int)sortType ) );
			sortButton.SetButton( sortType );
			sortButton.InitBtn( sortButton.buttonComponent, OnSortButton );
			// sortBtns is cleared alongside the grid children and then filled here.
			this.sortBtns.Add( sortButton );
			sortButton.ViewWillApper( null );
		}
		// 並び変える
		this.gridSortButtonParent.Reposition();
		// Preparation is signalled only after the grid has been laid out.
		ViewPreped();
	}

	//	パネル表示開始前処理　初期化済み　表示間近
	protected override void ViewActionWillApper()
	{
		// 選択中のソートタイプを取得する
		if( sortModalDispOpt.option.ContainsKey( "priorityType" ) ) { priorityType = (CARD_SORT_TYPE)sortModalDispOpt.option["priorityType"]; }
		// A key that is absent leaves its field at the value it already had, which on a fresh
		// instance is the enum default.
		if( sortModalDispOpt.option.ContainsKey( "sortType" ) ) { sortType = (CARD_SORT_TYPE)sortModalDispOpt.option["sortType"]; }
		if( sortModalDispOpt.option.ContainsKey( "filterType" ) ) { filterType = (CARD_FILTER_TYPE)sortModalDispOpt.option["filterType"]; }
		if( sortModalDispOpt.option.ContainsKey( "filterProfileIds" ) ) { filterProfileIds = (ArrayList)sortModalDispOpt.option["filterProfileIds"]; }

		// 選択中のソートボタンをオンにする
		foreach( PriorityButton p in this.priorityBtns ) { p.InitPriority( priorityType ); }
		// Each button set receives the value it corresponds to: priority buttons get the priority
		// type, both fixed and generated sort buttons get the sort type, and filter buttons get
		// the filter type.
		foreach( PriorityButton p in this.normalSortBtns ) { p.InitNormalSort( sortType ); }
		foreach( SortButton s in this.sortBtns ) { s.CheckSortType( sortType ); }
		foreach( PriorityButton p in this.filterBtns ) { p.InitFilter( filterType ); }

		// 親クラスのプレファブ表示前処理　
		base.ViewActionWillApper();
	}


	//----------------------------------------------------------------
	//	更新処理
	//----------------------------------------------------------------

	//	優先セルボタンが押された場合の処理
	public virtual void OnPriorityButton( PriorityButton priorityButton )
	{
		// Radio-style: every priority button is turned off before the pressed one is turned on, so
		// only the pressed one is left on for OnSortButton and OnDoneButton to read.
		foreach( PriorityButton p in this.priorityBtns ) { p.ButtonOff(); }
		priorityButton.ButtonOn();
	}

	//	通常ソートの昇順降順ボタンが押された場合の処理
	public virtual void OnNormalSortButton( PriorityButton sortButton )
	{
		foreach( PriorityButton p in this.normalSortBtns ) { p.ButtonOff(); }
		sortButton.ButtonOn();
	}

	// ソートボタンをタップした場合の処理
	public virtual void OnSortButton( BaseDataView data )
	{
		SortButton sortBtnView = data as SortButton;
		// A generated sort button applies at once without the done button. The sort comes from the
		// tapped button, and the priority from whichever priority button is on, or NOT if none is.
		// The filter type is not re-read from the buttons here, so it stays as received in the
		// options.
		CARD_SORT_TYPE sortType = sortBtnView.sortType;
		CARD_SORT_TYPE priorityType = CARD_SORT_TYPE.NOT;
		foreach( PriorityButton p in this.priorityBtns ) {
			if( p.isButtonOn ) {
				priorityType = p.priorityType;
			}
		}

		// The modal is hidden before the callbacks run. Every callback that is set is invoked, in
		// the order end, gallery, chara, so a caller may register more than one.
		HideModal();

		if( sortModalDispOpt.sortEndCallback != null ) {
			sortModalDispOpt.sortEndCallback( priorityType, sortType, this.filterType, filterProfileIds );
		}
		if( sortModalDispOpt.sortGalleryCallBack != null ) {
			sortModalDispOpt.sortGalleryCallBack( priorityType, sortType );
		}
		if( sortModalDispOpt.sortCharaCallback != null ) {
			sortModalDispOpt.sortCharaCallback( sortType );
		}
	}

	//	カードフィルターが押された場合の処理
	public virtual void OnFilterButton( PriorityButton filterButton )
	{
		foreach( PriorityButton p in this.filterBtns ) { p.ButtonOff(); }
		// Switching filter buttons discards any character selection, so a profile list from an
		// earlier CHARA_PROFILE_ID choice is not sent with another filter type.
		this.filterProfileIds = new ArrayList ();
		filterButton.ButtonOn();
	}

	//	決定ボタンを押した処理
	public void OnDoneButton()
	{
		// 選択中のソートタイプを取得する
		CARD_SORT_TYPE priorityType = CARD_SORT_TYPE.NOT;
		CARD_SORT_TYPE sortType = CARD_SORT_TYPE.NOT;

		// If several buttons in a set report on, the last one in array order wins. If none is on,
		// priority and sort fall back to NOT, while filterType keeps the value it already held.
		foreach( PriorityButton p in this.priorityBtns ) {
			if( p.isButtonOn ) {
				priorityType = p.priorityType;
			}
		}
		foreach( PriorityButton p in this.normalSortBtns ) {
			if( p.isButtonOn ) {
				sortType = p.sortType;
			}
		}
		foreach( PriorityButton p in this.filterBtns ) {
			if( p.isButtonOn ) {
				this.filterType = p.filterType;
			}
		}

		HideModal();

		if( this.sortModalDispOpt.sortEndCallback != null ) {
			this.sortModalDispOpt.sortEndCallback( priorityType, sortType, this.filterType, this.filterProfileIds );
		}
		if( this.sortModalDispOpt.sortGalleryCallBack != null ) {
			this.sortModalDispOpt.sortGalleryCallBack( priorityType, sortType );
		}
		if( this.sortModalDispOpt.sortCharaCallback != null ) {
			this.sortModalDispOpt.sortCharaCallback( sortType );
		}
	}

	//	アイドルフィルターモーダルを表示
	public void  OnCharaFilter()
	{
		// The filter modal gets the current character list plus three outcomes: confirm
		// (SetCharaFilter), reset (ResetCharaList) and cancel (CancelCharaList). Each outcome
		// reopens a new sort modal rather than returning to this instance.
		ModalDisplayOption modalOpt = new ModalDisplayOption( PREFAB_PATH.MODAL.GALLERY_FILER_MODAL );
		modalOpt.option.Add( "onFilter", (System.Action<ArrayList>)SetCharaFilter );
		modalOpt.option.Add( "offFilter", (System.Action)ResetCharaList );
		modalOpt.option.Add ("charaList", this.filterProfileIds);
		modalOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL,(_modalOpt) => {
			CancelCharaList();
		});

		AppMgrs.scene.ShowModal(modalOpt);
	}

	//	アイドルフィルター決定時の処理
	private void SetCharaFilter(ArrayList filterProfileIds)
	{
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );
		// A confirmed selection rebuilds the sort modal with the CHARA_PROFILE_ID filter and the
		// chosen IDs; for example, picking two characters reopens it with filterType
		// CHARA_PROFILE_ID and a two-element list.
		SortModalDisplayOption modalOpt = CreateModalOption();
		modalOpt.option.Add("filterType", CARD_FILTER_TYPE.CHARA_PROFILE_ID);
		modalOpt.option.Add("filterProfileIds", filterProfileIds);
		AppMgrs.scene.ShowModal(modalOpt);
	}

	//	アイドルフィルターリセット時の処理
	private void ResetCharaList()
	{
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );

		SortModalDisplayOption modalOpt = CreateModalOption();
		// Reset reopens the modal with no filter and an empty list.
		modalOpt.option.Add("filterType", CARD_FILTER_TYPE.NOT);
		modalOpt.option.Add("filterProfileIds", new ArrayList());
		AppMgrs.scene.ShowModal(modalOpt);
	}

	//	アイドルフィルター決定キャンセル時の処理
	private void CancelCharaList()
	{
		SortModalDisplayOption modalOpt = CreateModalOption();
		// Cancel restores the filter state this modal had when the filter modal was opened.
		modalOpt.option.Add("filterType", this.filterType);
		modalOpt.option.Add("filterProfileIds", this.filterProfileIds);
		AppMgrs.scene.ShowModal(modalOpt);
	}

	//	モーダルオプションの作成
	private SortModalDisplayOption CreateModalOption()
	{
		// Always builds the CHARA layout, whatever layout this instance used. It passes on this
		// modal's sortEndCallback, priorityType and sortType, but not the gallery or chara
		// callbacks; the callers add the filter keys, which ViewActionWillApper then reads.
		SortModalDisplayOption modalOpt = new SortModalDisplayOption( PREFAB_PATH.MODAL.SORT_MODAL );
		modalOpt.option.Add("priorityType", this.priorityType);
		modalOpt.option.Add("sortType", this.sortType);
		modalOpt.option.Add("sortModalType", APP_DEFINE.SORT.SORT_TYPE.CHARA);
		modalOpt.SetSortCallback(this.sortModalDispOpt.sortEndCallback);
		modalOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE);
		modalOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);
		return modalOpt;
	}
}
