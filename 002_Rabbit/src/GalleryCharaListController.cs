/*
 * Runs the gallery character list panel. ViewActionPrep asks the server for each character's
 * unlock state, and ApiSuccessGetCharaId turns the reply into the charaIds map and builds
 * charaList. It then queues icon downloads, and Init builds and sorts the grid. charaIds maps an
 * id and a secret flag to a status, and item setup, marks and selection all read it, so it must be
 * filled before any list is shown. The sort, order and attribute buttons re-sort charaList in
 * place, the filter dialog replaces its contents by profile, and a tap opens the detail panel with
 * only DISPLAY entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;

/// <summary>
/// ギャラリーキャラ一覧
/// </summary>
public class GalleryCharaListController : PanelController
{
	/// <summary>
	/// Server status values land on these members: NOT is 0, DISPLAY 1 and SHADOW 2. LOCK has the
	/// same value as NOT, so no comparison can tell the two apart.
	/// </summary>
	public enum CHARA_STATUS
	{
		NOT,			// 未取得
		DISPLAY,		// 所持
		SHADOW,			// 影絵
		LOCK = NOT,		// 未取得（画像なし）
	}

	private GalleryCharaPanelDisplayOption charaListDispOpt
	{
		get { return this.panelDispOpt as GalleryCharaPanelDisplayOption; }
	}

	public 	UILabel						lblMasterCharaCount;		// マスターに存在するキャラの数
	public	UILabel						lblSortBtnName;				// ソートボタン名
	public	UILabel						lblFliterBtnName;			// フィルターボタン名
	public	UIScrollView				scrollView;					// スクロールビュー
	public	UIGrid						grid;						// グリッド
	public	DataViewListComponent		dataListView;				// キャラデータ一覧
	public	GameObject					sortBtn;					// ソートボタン
	public	GameObject					attributeBtn;				// 主属性ソートボタン
	public	UISprite					spAttributeSortLeft;		// 主属性ソートボタンLeft
	public	UISprite					spAttributeSortCenter;		// 主属性ソートボタンCenter
	public	UISprite					spAttributeSortRight;		// 主属性ソートボタンRight
	public	UILabel						lblFilterTitle;				// フィルターボタンタイトル

	protected	APP_DEFINE.SORT.CARD_SORT_TYPE	sortType;				// ソートの種類
	protected	bool							isSortOrder	= true;		// ソートを昇順でやるか

	protected	APP_DEFINE.SORT.CARD_SORT_TYPE	prioritySortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;		// 優先して使うソートの種類
	/// <summary>
	/// Keyed by charaId, then by secret flag (false for the normal entry, true for the additional
	/// secret one). Each ViewCharaData shown needs a matching pair, because the readers use the
	/// indexer and a missing key throws KeyNotFoundException; SetCharaStatus uses Add, which throws
	/// if the same pair is registered twice.
	/// </summary>
	private Dictionary<int, Dictionary <bool, CHARA_STATUS>>	charaIds;
	/// <summary>
	/// リスト表示されているキャラクターパラメーター
	/// </summary>
	List<ViewCharaData>				charaList			=		new List<ViewCharaData>();

	/// <summary>
	/// OnAtrributeSort sets this to 1 with ATTRIBUTE_RED, 2 with GREEN and 3 with BLUE, and
	/// converts it to MAIN_ATTRIBUTE to pick the button sprites.
	/// </summary>
	private int						nowAttributeId		=		1;	// 主属性主属性

	/// <summary>
	/// Profile ids chosen in the filter dialog. They are passed back to the dialog as its current
	/// selection, replaced by SetCharaList and emptied by ResetCharaList.
	/// </summary>
	private ArrayList				alNumbers			=		new ArrayList();		// フィルターを設定する数値

	/// <summary>
	/// Last attribute color chosen. SortCharaList substitutes it when the generic ATTRIBUTE type is
	/// requested.
	/// </summary>
	private APP_DEFINE.SORT.CARD_SORT_TYPE attributeSortType		= APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;	// ソートの種類(属性)

	/// <summary>
	/// 通信前準備
	/// </summary>
	protected override void ViewActionPrep()
	{
		// The list is built only once the response arrives, in ApiSuccessGetCharaId; ViewPreped is
		// reached from Init, not from here.
		ApiGetCharaId();		// ギャラリー開放のキャラIDを取得
	}

	/// <summary>
	/// ギャラリー開放のキャラIDを取得
	/// </summary>
	private void ApiGetCharaId()
	{
		IDictionary<object, object> dicReqParam = new Dictionary<object, object>();
		// Sends no parameters; success goes to ApiSuccessGetCharaId and failure to
		// ApiErrorViewApper.
		ApiAccess api = new ApiAccess("user/gallery/chara/index",dicReqParam, ApiSuccessGetCharaId, ApiErrorViewApper);
		AppMgrs.access.AccessSet(api);
	}

	/// <summary>
	/// ギャラリー開放のキャラIDを取得成功
	/// </summary>
	private void ApiSuccessGetCharaId(Access access, AppData resultData)
	{
		// 通常キャラ取得
		AppData ids = resultData["action"]["chara_ids"];
		// シークレットキャラ取得
		AppData idsSecret = resultData["action"]["secret_chara_ids"];
		// Every master character gets a normal status entry, plus a secret entry when
		// isAdditionalSecret, so the later lookups find both keys.
		foreach (MstCharaData mc in Cache.mst.chara.Values)
		{
			// マテストフラグが立ってたら取得済み
			if(mc.materialStorageFlg == 1)
			{
				// This skips the secret branch, so a material storage character that is also an
				// additional secret gets its secret status entry here.
				SetCharaStatus(mc, false, CHARA_STATUS.DISPLAY);
				if(mc.isAdditionalSecret)
				{
					SetCharaStatus(mc, true, CHARA_STATUS.DISPLAY);
				}
				continue;
			}

			// 通常キャラ取得状況チェック
			if(ids.ContainsKey(mc.charaId.ToString()))
			{
				// The server value, keyed by the id as a string, is cast to int and converted to
				// CHARA_STATUS. For example, 2 becomes SHADOW, and CheckMark then shows
				// galleryShadow for that card.
				CHARA_STATUS status = UtilComponent.ConvertEnumVaule<CHARA_STATUS>((int)ids[mc.charaId.ToString()]);
				SetCharaStatus(mc, false, status);
			}
			else
			{
				// A character the server does not list is treated as not obtained.
				SetCharaStatus(mc, false, CHARA_STATUS.NOT);
			}

			// 追加シークレットフラグがたってれば
			if(mc.isAdditionalSecret)
			{
				// シークレットキャラ取得状況チェック
				if(idsSecret.ContainsKey(mc.charaId.ToString()))
				{
					// Same conversion for the secret entry, this time read from secret_chara_ids.
					CHARA_STATUS status = UtilComponent.ConvertEnumVaule<CHARA_STATUS>((int)idsSecret[mc.charaId.ToString()]);
					SetCharaStatus(mc, true, status);
				}
				else
				{
					SetCharaStatus(mc, true, CHARA_STATUS.NOT);
				}
			}
		}

		// 再生済み未読スタイルIDを取得
		if(resultData["action"].ContainsKey("unread_chara_style_ids"))
		{
			// The cached list is cleared and refilled only when the key is present; otherwise its
			// earlier contents stay.
			Cache.user.param.unreadCharaStyleIds.Clear();
			foreach(AppData styleId in resultData["action"]["unread_chara_style_ids"])
			{
				Cache.user.param.unreadCharaStyleIds.Add((int)styleId);
			}
		}

		// TV番組キャラの未読スタイルIDを取得
		if(resultData["action"].ContainsKey("result_style_ids_for_story"))
		{
			// Same as above for the TV list: it is only replaced when result_style_ids_for_story
			// is present.
			Cache.user.param.unreadTvCharaStyleIds.Clear();
			foreach(AppData styleId in resultData["action"]["result_style_ids_for_story"])
			{
				Cache.user.param.unreadTvCharaStyleIds.Add((int)styleId);
			}
		}

		// Adds one entry per gallery character and a second, secret-flagged entry for each
		// additional secret. For example, 10 characters of which 2 are secret give 12 entries, the
		// count shown in lblMasterCharaCount.
		charaList	=	new List<ViewCharaData>();
		foreach(KeyValuePair<int, MstCharaData> kvp	in Cache.mst.GetGalleryChara())
		{
			charaList.Add(new ViewCharaData(kvp.Value, false));
			if(kvp.Value.isAdditionalSecret)
			{
				charaList.Add(new ViewCharaData(kvp.Value, true));
			}
		}

		// Runs after charaIds is complete, because the icon download request is built from it.
		ResourseDownLoad();
	}

	/// <summary>
	/// キャラの開示状態を登録.
	/// </summary>
	/// <param name="_mChara">チェックするキャラ.</param>
	/// <param name="_isSecret">シークレットキャラか（追加シークレットキャラ）</param> 
	/// <param name="_status">ステータス.</param>
	private void SetCharaStatus(MstCharaData _mChara, bool _isSecret, CHARA_STATUS _status)
	{
		if(this.charaIds == null)
		{
			this.charaIds = new Dictionary<int, Dictionary<bool, CHARA_STATUS>>();
		}

		if(this.charaIds.ContainsKey(_mChara.charaId) == false)
		{
			this.charaIds.Add(_mChara.charaId, new Dictionary<bool, CHARA_STATUS>());
		}

		charaIds[_mChara.charaId].Add(_isSecret, _status);
	}

	/// <summary>
	/// リソースダウンロード
	/// </summary>
	public void ResourseDownLoad()
	{
		// アイコン画像
		PreDownloader.AddGalleryAllChara(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, charaIds);

		Init();
	}

	/// <summary>
	///	初期化
	/// </summary>
	private void Init()
	{
		//　ラベル反映
		UtilComponent.SetLabel(lblFilterTitle, MST_MESSAGE.FILTER.FILTER_BUTTON);
		UtilComponent.SetLabel(lblFliterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);
		// Counts list entries, so secret variants are counted separately.
		UtilComponent.SetLabel(lblMasterCharaCount, this.charaList.Count, false);

		CreateUserCharaList();
		ViewPreped();
	}

	/// <summary>
	/// 画面表示系アクション実行直前処理
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// On the first show Init has already built the list; on later returns, when despleyed is
		// set, the list is rebuilt and re-sorted.
		if(this.despleyed)
		{
			this.CreateUserCharaList();
		}

		ViewDidApper();
	}

	/// <summary>
	/// キャラ一覧リスト作成
	/// </summary>
	private void CreateUserCharaList()
	{
		// Registers the prefab and CharaDataViewInitAction as the per-item setup. SortCharaList
		// then hands the sorted data over with InitData.
		dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.GALLERY_CHARA_DATA_VIEW, CharaDataViewInitAction, grid);

		// ソート
		SortCharaList(this.prioritySortType , this.sortType);
	}

	/// <summary>
	/// キャラ表示のアクション
	/// </summary>
	/// <param name="prefabComponent">プレハブの中身</param>
	/// <param name="data">キャラデータ</param>
	private void CharaDataViewInitAction(PrefabBehaviour prefabComponent, object data)
	{
		ViewCharaData cData = data as ViewCharaData;
		GalleryCharaDataView charaDataView = prefabComponent as GalleryCharaDataView;

		// GalleryInit gets true for DISPLAY or SHADOW and false for NOT.
		CHARA_STATUS status = this.charaIds[cData.MCharaData.charaId][cData.IsSecret];

		charaDataView.GalleryInit(cData, (status == CHARA_STATUS.DISPLAY || status == CHARA_STATUS.SHADOW));
		// The id label is shown only while sorting by CHARA_ID.
		UtilComponent.SetActive(charaDataView.lblId.gameObject, sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID);
		// The tap callback is stored on the panel's display option and bound to this item's
		// button; it leads to SelectDataView.
		charaListDispOpt.cbTapChara	=	SelectDataView;
		charaDataView.InitBtn(charaDataView.pressBtn, charaListDispOpt.cbTapChara);

		// Sets the shadow, card back, effect and unread marks from the same status.
		CheckMark(charaDataView);

		charaDataView.ViewWillApper();
	}

	/// <summary>
	/// キャラをソートする（主属性）
	/// </summary>
	/// <param name="param"></param>
	private void SortCharaList(CharaSortParam param)
	{
		// Unpacks the dialog's result into the two-type overload.
		this.SortCharaList(param.priorityType, param.sortType);
	}

	/// <summary>
	/// キャラをソートする（優先タイプ）
	/// </summary>
	/// <param name="prioritySortType">優先して使うソートの種類</param>
	/// <param name="sortType">ソートの種類</param>
	private void SortCharaList(APP_DEFINE.SORT.CARD_SORT_TYPE prioritySortType, APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		// 属性ソートボタンを非表示で初期化
		UtilComponent.SetActive(this.attributeBtn,false);
		// Default button state: normal sort shown and attribute sort hidden. The switch below
		// swaps them for attribute types.
		UtilComponent.SetActive(this.sortBtn,true);

		// The label comes from the requested type; for attribute types the switch below overwrites
		// it with the ATTRIBUTE name.
		UtilComponent.SetLabel(lblSortBtnName, APP_DEFINE.SORT.sortNameDic[sortType]);

		// ソートタイプをRED基本とする
		if(sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE)
		{
			// A generic ATTRIBUTE request becomes the remembered color. For example, after cycling
			// to GREEN, choosing ATTRIBUTE sorts by ATTRIBUTE_GREEN.
			sortType = this.attributeSortType;
		}

		switch(sortType)
		{
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
			UtilComponent.SetActive(this.attributeBtn,true);						// 属性ソートボタンを表示
			UtilComponent.SetActive(this.sortBtn,false);							// 通常ソートボタンを非表示
			UtilComponent.SetLabel(lblSortBtnName, APP_DEFINE.SORT.sortNameDic[APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE]);
			break;
		}

		// The parameters hide the fields of the same name; the resolved values are stored for
		// later re-sorts.
		this.prioritySortType	= prioritySortType;
		this.sortType			= sortType;

		// Sorts a copy, then refills the same charaList object rather than replacing it. List.Sort
		// is not stable, so entries that compare equal may swap between sorts.
		List<ViewCharaData> sortList = new List<ViewCharaData>(charaList);
		this.charaList.Clear();
		sortList.Sort((a, b) => SortLogic.GetGallerySortParam(this.prioritySortType, sortType, this.isSortOrder, a, b));
		for(int i = 0; i < sortList.Count; i++)
		{
			this.charaList.Add(sortList[i]);
		}

		// Pushes the sorted list into the view.
		this.dataListView.InitData(this.charaList);
	}

	/// <summary>
	/// ソートのボタン
	/// </summary>
	public void OnSortBtn()
	{
		// The current types become the dialog's starting selection.
		CharaSortParam charaSortInfo = new CharaSortParam();
		charaSortInfo.priorityType	= prioritySortType;
		charaSortInfo.sortType		= sortType;

		DialogManager.Show<GallerySortDialogController>()
			.SetTitle(MST_MESSAGE.SORT.SORT_TITLE, 0)
			.SetData(new object[] { APP_DEFINE.SORT.SORT_TYPE.GALLERY, charaSortInfo })
			.SetDecideAction((args) =>
			{
				// The dialog returns a CharaSortParam in args[0].
				SortCharaList((CharaSortParam)args[0]);
			})
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);
	}
	
	/// <summary>
	/// フィルターのボタン
	/// </summary>
	public void OnFilterBtn()
	{
		// alNumbers goes in as the current filter. A decision with at least one argument filters
		// by that list, and one with no arguments restores the full list.
		DialogManager.Show<CharaFilterDialogController>()
			.SetTitle(MST_MESSAGE.FILTER.FILTER_GROUP_TITLE, 0)
			.SetData(new object[] { alNumbers })
			.SetDecideAction((args) =>
			{
				// キャラフィルター
				if(0 < args.Length)
				{
					this.SetCharaList((ArrayList)args[0]);
				}
				else
				{
					ResetCharaList();
				}
			})
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);
	}

	/// <summary>
	/// 昇順降順切り替え
	/// </summary>
	public void OnIsSortOeder()
	{
		// 昇順降順の切り替えソート
		this.isSortOrder = !this.isSortOrder;

		// 切り替えを反映
		SortCharaList(this.prioritySortType, this.sortType);
	}

	/// <summary>
	/// 属性ソートボタン
	/// </summary>
	public void OnAtrributeSort()
	{
		// 最初にタップした時は強さで属性ソートが行われるため
		APP_DEFINE.SORT.CARD_SORT_TYPE nowSortType = this.sortType;

		// 属性順のソートを切り替える
		switch(nowSortType)
		{
		// Cycles RED to GREEN to BLUE to RED, with generic ATTRIBUTE treated as RED. Any other
		// sort type leaves sortType and nowAttributeId unchanged.
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
			this.sortType	= APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN;
			this.nowAttributeId = 2;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
			this.sortType	= APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE;
			this.nowAttributeId = 3;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
			this.sortType	= APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;
			this.nowAttributeId = 1;
			break;
		}

		// 次の属性色
		APP_DEFINE.GALLERY.MAIN_ATTRIBUTE colorType = UtilComponent.ConvertEnumVaule<APP_DEFINE.GALLERY.MAIN_ATTRIBUTE>(this.nowAttributeId);
		// Each SORT_ATTRIBUTE_COLOR entry gives the sprite names for the left, center and right
		// parts at indices 0 to 2.
		UtilComponent.SetSprite(this.spAttributeSortLeft, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[colorType][0]);
		UtilComponent.SetSprite(this.spAttributeSortCenter, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[colorType][1]);
		UtilComponent.SetSprite(this.spAttributeSortRight, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[colorType][2]);

		// 反映
		this.attributeSortType	= this.sortType;
		// attributeSortType was set just above, so a later generic ATTRIBUTE request resumes this
		// color.
		this.SortCharaList(this.prioritySortType , this.sortType);
	}

	/// <summary>
	/// キャラリストを元に戻す
	/// </summary>
	public void ResetCharaList()
	{
		// Clears the filter state and rebuilds the full list the same way as after the server
		// response.
		UtilComponent.SetLabel(lblFliterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);
		this.charaList.Clear();
		this.alNumbers.Clear();

		foreach(KeyValuePair<int, MstCharaData> kvp	in Cache.mst.GetGalleryChara())
		{
			charaList.Add(new ViewCharaData(kvp.Value, false));
			if(kvp.Value.isAdditionalSecret)
			{
				charaList.Add(new ViewCharaData(kvp.Value, true));
			}
		}

		// マスターに存在するキャラの数を更新
		UtilComponent.SetLabel(lblMasterCharaCount, charaList.Count, false);
		// Re-sorts with the current types, then scrolls back to the start because the list length
		// changed.
		SortCharaList(this.prioritySortType , this.sortType);
		this.scrollView.ResetPosition();
	}

	/// <summary>
	/// キャラリストを設定
	/// </summary>
	public void SetCharaList(ArrayList charaProfileList)
	{
		UtilComponent.SetLabel(lblFliterBtnName, MST_MESSAGE.FILTER.FILTER_ON);
		// Stores the given list itself, so the dialog reopens with this selection.
		alNumbers = charaProfileList;
		this.charaList.Clear();

		// Each profile id expands to master characters through SortLogic.CharaFilter.
		foreach(int CharaProfileId in charaProfileList)
		{
			// キャラプロフィールデータを返す
			foreach(MstCharaData mChara in SortLogic.CharaFilter(CharaProfileId))
			{
				// キャラが未来日なら表示しない
				if(AppDateTime.IsFuture(mChara.charaGalleryOpenDate))
				{
					// Characters whose gallery open date is still in the future are left out.
					continue;
				}
				// Several profiles can match the same character, and this linear scan by charaId
				// adds it only once. The secret entry shares the id, so it is covered by the same
				// check.
				bool isIncludeCharaId = false;
				// リストに対象キャラが含まれているかチェック
				for(int i = 0; i < charaList.Count; i++)
				{
					if(charaList[i].MCharaData.charaId == mChara.charaId )
					{
						isIncludeCharaId = true;
						break;
					}
				}

				// 含まれていないならリストに足す
				if(isIncludeCharaId == false)
				{
					// Adds the normal entry, plus the secret entry when isAdditionalSecret,
					// matching the unfiltered list.
					charaList.Add(new ViewCharaData(mChara, false));

					if(mChara.isAdditionalSecret)
					{
						charaList.Add(new ViewCharaData(mChara, true));
					}
				}
			}
		}

		// マスターに存在するキャラの数を更新
		UtilComponent.SetLabel(lblMasterCharaCount, charaList.Count, false);
		// The count label now holds the filtered size; the list is then re-sorted and scrolled to
		// the start.
		SortCharaList(this.prioritySortType , this.sortType);
		this.scrollView.ResetPosition();
	}

	/// <summary>
	/// 開示済み、再生済みかの判定を行う
	/// </summary>
	/// <param name="charaDataView">キャラデータビュー</param>
	protected virtual void CheckMark(GalleryCharaDataView charaDataView)
	{
		// Reads the status for the same id and secret flag as item setup.
		CHARA_STATUS status = charaIds[charaDataView.viewCharaData.MCharaData.charaId][charaDataView.viewCharaData.IsSecret];
		bool isShadow = status == CHARA_STATUS.SHADOW;
		bool isNot = status == CHARA_STATUS.NOT;

		// Unread checks run only for statuses other than SHADOW and NOT. isPlayed and isTvPlayed
		// are true when the style id appears in the unread lists filled by ApiSuccessGetCharaId.
		if(!isShadow && !isNot)
		{
			// 再生済み
			bool isPlayed = Cache.user.param.unreadCharaStyleIds.Contains(charaDataView.viewCharaData.MCharaData.charaStyleId);
			// TV番組
			bool isTvPlayed = Cache.user.param.unreadTvCharaStyleIds.Contains(charaDataView.viewCharaData.MCharaData.charaStyleId);
			// 再生済みかの判定を行う
			charaDataView.CheckChat(isPlayed, isTvPlayed, this.despleyed);
		}
		else
		{
			// Shadow and not-obtained cards never show these marks.
			charaDataView.CheckChat(false, false, this.despleyed);
		}
		
		// Only SHADOW shows the shadow overlay and only NOT shows the card back. NOT also hides
		// the UR effect, while other statuses leave it to CheckURParticle.
		charaDataView.galleryShadow.SetActive(isShadow);

		if(isNot)
		{
			// 未入手カード背景表示で光り演出を非表示
			charaDataView.objUREffect.SetActive(false);
		}
		else
		{
			charaDataView.CheckURParticle();
		}
		charaDataView.galleryCardBack.SetActive(isNot);
	}

	/// <summary>
	/// キャラ選択
	/// </summary>
	/// <param name="baseDataView">ベースデータ</param>
	protected virtual void SelectDataView(BaseDataView baseDataView)
	{
		// Builds the detail option from the tapped item.
		GalleryCharaDataView galleryCharaDataView = baseDataView as GalleryCharaDataView;
		GalleryCharaDetailPanelDisplayOption anOption = new GalleryCharaDetailPanelDisplayOption();
		anOption.userCharaData = galleryCharaDataView.userCharaData;
		anOption.viewCharaData = galleryCharaDataView.viewCharaData;

		List<ViewCharaData> baseList = new List<ViewCharaData>();

		// Passes only the DISPLAY entries of the current filtered and sorted list, in list order.
		// For example, 5 shown with 2 SHADOW gives the detail panel 3.
		foreach(ViewCharaData tmpCharaData in this.charaList)
		{
			if(this.charaIds[tmpCharaData.MCharaData.charaId][tmpCharaData.IsSecret] == CHARA_STATUS.DISPLAY)
			{
				baseList.Add(tmpCharaData);
			}
		}

		anOption.charaList = baseList;
		// Navigates to the detail panel with this option.
		AppMgrs.scene.Next(anOption);
	}
}
