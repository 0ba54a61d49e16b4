/*
 * Shows the scout catalog's character grid for one held scout and lets the player sort it, cycle
 * the attribute sort colour, filter by character groups and skill types, and hide characters
 * already owned. Init builds scoutCharaIdsList, the unfiltered visible characters that every
 * filter run restarts from. charaDataList is the subset currently shown, and escapeCharaDataDict
 * is a charaId-keyed working copy that each filter step narrows in turn. Every change goes through
 * SortCharaList, which sorts charaDataList in place and hands it to dataListView, whose
 * CharaIconView callback binds each row. The obtained-only toggle trims the shown list directly
 * and is switched off by any filter run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoutCatalogAllDataView : BaseDataView
{
	public UIGrid grid;

	public UIScrollView scrollView;

	public UILabel lblNoChara;

	public DataViewListComponent dataListView;

	[Header("CharaListHeader")]
	public UILabel lblSortBtnName;

	public UILabel lblCharaFliterBtnName;

	public UILabel lblSkillFilterBtnName;

	public GameObject sortBtn;

	public GameObject attributeBtn;

	public UISprite spAttributeSortLeft;

	public UISprite spAttributeSortCenter;

	public UISprite spAttributeSortRight;

	public UILabel lblGetChara;

	public UILabel lblCharaFilter;

	public UILabel lblSkillFilter;

	/// <summary>
	/// Supplies the held scout id and pick-up data; it is set in Init and read by every later
	/// method, so Init must run first.
	/// </summary>
	private ScoutDetailData scoutData;

	/// <summary>
	/// Current sort. After SortCharaList runs it never holds ATTRIBUTE, because that method
	/// replaces it with the remembered colour; before any sort is chosen it is the enum's default
	/// value.
	/// </summary>
	protected APP_DEFINE.SORT.CARD_SORT_TYPE sortType;

	/// <summary>
	/// Unfiltered base list, built once in Init; filters rebuild from it and never change it.
	/// </summary>
	private List<MstScoutCharaData> scoutCharaIdsList = new List<MstScoutCharaData>();

	/// <summary>
	/// Working set keyed by charaId, rebuilt after each filter step so the next step narrows only
	/// what is left; Add throws if two entries share a charaId.
	/// </summary>
	private IDictionary<int, MstScoutCharaData> escapeCharaDataDict = new Dictionary<int, MstScoutCharaData>();

	/// <summary>
	/// The list actually shown and sorted; filters replace its contents and OnGetChara trims it.
	/// </summary>
	private List<MstScoutCharaData> charaDataList = new List<MstScoutCharaData>();

	private bool isCharaFilter;

	private bool isSkillFilter;

	private bool isGetFilter;

	/// <summary>
	/// Character-filter ids chosen in the dialog; it is replaced by the dialog's list on decide,
	/// and each element is cast to int in SetCharaFilter.
	/// </summary>
	private ArrayList alNumbers = new ArrayList();

	/// <summary>
	/// Skill sort_type values to keep; filled by SetSkillFilterValue and handed back to the dialog
	/// as the current selection.
	/// </summary>
	private List<int> selectedSkillType = new List<int>();

	/// <summary>
	/// Colour that the generic ATTRIBUTE sort resolves to; OnAtrributeSort updates it, so choosing
	/// ATTRIBUTE again resumes the last colour.
	/// </summary>
	private APP_DEFINE.SORT.CARD_SORT_TYPE attributeSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;

	/// <summary>
	/// Attribute number for the sort button sprites: 1 red, 2 green, 3 blue, following the cycle in
	/// OnAtrributeSort.
	/// </summary>
	private int nowAttributeId = 1;

	protected bool isSortOrder = true;

	/// <summary>
	/// Call once before any button handler. It appends to both lists without clearing them, so a
	/// second call would add every character again.
	/// </summary>
	public void Init(ScoutDetailData scoutData)
	{
		this.scoutData = scoutData;

		//検索中以外のガチャに出現するキャラのみ図鑑に反映
		foreach(KeyValuePair<int, MstScoutCharaData> kvp in Cache.mst.scoutChara[this.scoutData.holdingScoutId]) 
		{
			// Only entries flagged isShow enter the catalog; the same record goes into the base
			// list and the shown list.
			if(kvp.Value.isShow)
			{
				MstScoutCharaData mstScoutCharaData = Cache.mst.scoutChara[this.scoutData.holdingScoutId][kvp.Value.scoutCharaId];
				scoutCharaIdsList.Add(mstScoutCharaData);
				this.charaDataList.Add(mstScoutCharaData);
			}
		}

		// テキストセット
		UtilComponent.SetLabel(lblCharaFliterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);
		UtilComponent.SetLabel(lblSkillFilterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);
		UtilComponent.SetLabel(lblGetChara, MST_MESSAGE.FILTER.GET_OFF);
		UtilComponent.SetLabel(lblSkillFilter, MST_MESSAGE.FILTER.SKILL_FILTER);
		UtilComponent.SetLabel(lblCharaFilter, MST_MESSAGE.FILTER.CHARA_FILTER);
		UtilComponent.SetLabel(lblNoChara, MST_MESSAGE.FILTER.FILTER_SCOUT_NO_CHARA);

		this.isGetFilter = false;
		this.isCharaFilter = false;
		this.isSkillFilter = false;

		CreateScoutCharaList();

		this.grid.Reposition();

		ViewWillApper(null);
	}

	/// <summary>
	/// Registers the row prefab and CharaIconView as the binding callback before the first sort,
	/// because SortCharaList ends by calling dataListView.InitData.
	/// </summary>
	private void CreateScoutCharaList()
	{
		this.dataListView.InitSetting(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CHARA_VIEW, CharaIconView, this.grid);

		SortCharaList(this.sortType);

		this.grid.Reposition();
	}

	/// <summary>
	/// Binds one row. The first pick-up whose character dictionary holds this charaId lights the
	/// discount badge and supplies the pick-up id for the tap handler; the secret dictionary is
	/// searched when the entry is secret. With no match the badge is off and pickUpId stays 0.
	/// </summary>
	private void CharaIconView(PrefabBehaviour prefabComponent, object data)
	{
		MstScoutCharaData scoutCharaData = data as MstScoutCharaData;
		var charaView = prefabComponent as ScoutCatalogCharaDataView;

		//キャラが含まれているガチャIDを取得
		int pickUpId = 0;
		bool isDetail = false;
		foreach(var pickUpData in scoutData.holdingPickUpDatas.Values)
		{
			isDetail = !scoutCharaData.isSecret ? pickUpData.scoutPickUpCharaIdsDict.ContainsKey(scoutCharaData.charaId) : pickUpData.scoutPickUpSecretCharaIdsDict.ContainsKey(scoutCharaData.charaId);
			if(isDetail)
			{
				pickUpId = pickUpData.scoutPickUpId;
				break;
			}
		}

		charaView.Init(scoutCharaData, scoutData);
		charaView.SetDiscountLabel(isDetail);

		charaView.SetInfoLabel(this.sortType);
		// The lambda captures this row's data and pickUpId, so each row opens its own check panel.
		charaView.InitBtn(charaView.pressBtn, (BaseDataView checkCard) =>
		{
			PanelDisplayOption displayOption = new ScoutCatalogCheckGetCardPanelDisplayOption(scoutCharaData, pickUpId, scoutData);
			AppMgrs.scene.Next(displayOption, false);
		});

		charaView.ViewWillApper();
	}

	protected void SortCharaList(CharaSortParam param)
	{
		SortCharaList(param.sortType);
	}

	/// <summary>
	/// Resets the header to the plain sort button and shows the empty label when nothing is left.
	/// It then resolves ATTRIBUTE to the remembered colour, sorts charaDataList in place, rebuilds
	/// the list view from it and scrolls back to the top.
	/// </summary>
	protected void SortCharaList(APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		UtilComponent.SetLabel(lblSortBtnName, APP_DEFINE.SORT.sortNameDic[sortType]);
		attributeBtn.SetActive(false);
		sortBtn.SetActive(true);

		if(this.charaDataList.Count == 0)
		{
			UtilComponent.SetActive(lblNoChara, true);
		}
		else
		{
			UtilComponent.SetActive(lblNoChara, false);
		}

		// Example: with attributeSortType at ATTRIBUTE_GREEN, choosing ATTRIBUTE sorts by
		// ATTRIBUTE_GREEN and stores ATTRIBUTE_GREEN in this.sortType.
		if(sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE)
		{
			sortType = attributeSortType;
		}

		switch(sortType)
		{
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
				// Attribute sorts swap in the colour-cycling button, and the label always shows
				// the generic ATTRIBUTE name.
				attributeBtn.SetActive(true);
				sortBtn.SetActive(false);
				UtilComponent.SetLabel(lblSortBtnName, APP_DEFINE.SORT.sortNameDic[APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE]);
				break;

			default:
				break;
		}

		// Stored after resolution, so OnAtrributeSort and later refreshes see the concrete colour.
		this.sortType = sortType;

		this.charaDataList.Sort((a, b) => SortLogic.GetScoutSortParam(sortType, isSortOrder, a, b, this.scoutData));

		dataListView.InitData<MstScoutCharaData>(this.charaDataList);
		scrollView.ResetPosition();
	}

	// ソートボタン
	public void OnSortBtn()
	{
		// Opens the sort dialog seeded with the current sort; the decided CharaSortParam comes
		// back as args[0] and goes through SortCharaList.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		CharaSortParam sortOrganization = default(CharaSortParam);
		sortOrganization.sortType = this.sortType;
		DialogManager.Show<GallerySortDialogController>()
			.SetTitle(MST_MESSAGE.SORT.SORT_TITLE)
			.SetData(new object[] { APP_DEFINE.SORT.SORT_TYPE.SCOUT, sortOrganization })
			.SetDecideAction((object[] args) =>
			{
				SortCharaList((CharaSortParam)args[0]);
			})
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, null);
	}


	//並び変え昇順・降順ボタン
	public void OnIsSortOeder()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// Flips the direction and re-sorts by the same type; filters are untouched.
		isSortOrder = !isSortOrder;
		SortCharaList(this.sortType);
	}

	// 属性別ソートボタン
	public void OnAtrributeSort()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// Cycles red (or generic ATTRIBUTE) to green, green to blue and blue back to red, keeping
		// nowAttributeId in step. For any other sortType nothing changes here, but this button is
		// only shown during attribute sorts.
		switch(this.sortType)
		{
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
				this.sortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN;
				nowAttributeId = 2;
				break;

			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
				this.sortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE;
				nowAttributeId = 3;
				break;

			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
				this.sortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;
				nowAttributeId = 1;
				break;
		}
		// nowAttributeId is converted to the attribute enum, and that enum's colour table supplies
		// the left, centre and right sprites.
		APP_DEFINE.GALLERY.MAIN_ATTRIBUTE attributeId = (APP_DEFINE.GALLERY.MAIN_ATTRIBUTE)UtilComponent.ConvertEnumVaule<APP_DEFINE.GALLERY.MAIN_ATTRIBUTE>(nowAttributeId);
		UtilComponent.SetSprite(this.spAttributeSortLeft, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[attributeId][0]);
		UtilComponent.SetSprite(this.spAttributeSortCenter, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[attributeId][1]);
		UtilComponent.SetSprite(this.spAttributeSortRight, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[attributeId][2]);
		// Remembered so that a later generic ATTRIBUTE choice from the sort dialog resumes this
		// colour.
		this.attributeSortType = this.sortType;
		SortCharaList(this.sortType);
	}

	//キャラフィルターボタン
	public void OnCharaFilterBtn()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		DialogManager.Show<CharaFilterDialogController>()
			.SetTitle(MST_MESSAGE.FILTER.FILTER_GROUP_TITLE)
			.SetData(new object[] { alNumbers })
			.SetDecideAction((object[] args) =>
			{
				// A decide with no arguments clears the character filter.
				if(0 < args.Length)
				{
					SetCharaFilterValue((ArrayList)args[0]);
				}
				else
				{
					ResetCharaFilterValue();
				}
			})
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, null);
	}

	//キャラのフィルター機能
	private void SetCharaFilterValue(ArrayList charaList)
	{
		isCharaFilter = true;
		UtilComponent.SetLabel(lblCharaFliterBtnName, MST_MESSAGE.FILTER.FILTER_ON);
		// The dialog's list becomes the new selection and is what the dialog is seeded with next
		// time.
		this.alNumbers = charaList;
		SetFilter();
	}
	//キャラのフィルター解除
	private void ResetCharaFilterValue()
	{
		isCharaFilter = false;
		UtilComponent.SetLabel(lblCharaFliterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);
		alNumbers.Clear();
		SetFilter();
	}

	//スキルフィルターボタン
	public void OnSkillFilterBtn()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		DialogManager.Show<SkillFilterDialogController>()
			.SetData(new object[] { 2, selectedSkillType })
			.SetDecideAction((object[] args) =>
			{
				// args[0] holds the chosen skill types and args[1] a flag that is passed along
				// with them.
				SetSkillFilterValue((List<int>)args[0], (bool)args[1]);
			});
	}

	private bool SetSkillFilterValue(List<int> skillTypes, bool isFilterOn)
	{
		// An empty selection turns the skill filter off rather than filtering everything out.
		if(0 != skillTypes.Count)
		{
			isSkillFilter = true;
			selectedSkillType.Clear();
			UtilComponent.SetLabel(lblSkillFilterBtnName, MST_MESSAGE.FILTER.FILTER_ON);
			foreach(var type in skillTypes)
			{
				selectedSkillType.Add(type);
			}
		}
		else
		{
			isSkillFilter = false;
			selectedSkillType.Clear();
			UtilComponent.SetLabel(lblSkillFilterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);
		}

		SetFilter();

		return true;
	}

	//chara,属性,スキルによるフィルター
	private void SetFilter()
	{
		// Every filter run starts over from scoutCharaIdsList, so a looser selection brings
		// characters back.
		charaDataList.Clear();
		escapeCharaDataDict.Clear();

		//入手済み/未入手フィルターをOFF
		isGetFilter = false;
		// The obtained-only toggle acts on the shown list, so it is dropped whenever the list is
		// rebuilt; OnGetChara relies on this to switch itself off.
		UtilComponent.SetLabel(lblGetChara, MST_MESSAGE.FILTER.GET_OFF);

		//退避用リストの作成
		foreach(var charaData in scoutCharaIdsList)
		{
			// Add throws if two visible entries share a charaId.
			escapeCharaDataDict.Add(charaData.charaId, charaData);
		}

		//フィルター解除が呼ばれた時はフィルター前のリストに戻す
		if(!isCharaFilter && !isSkillFilter)
		{
			ResetFilter();
		}
		else
		{
			//特定キャラによるフィルターが呼ばれたら
			if(isCharaFilter)
			{
				//ガチャにいるキャラのみをフィルター、表示する
				SetCharaFilter();
			}

			//スキルによるフィルターが呼ばれたら
			if(isSkillFilter)
			{
				//スキルによる抽出
				SetSkillFilter();
			}

			// Both steps leave their result in escapeCharaDataDict, so the shown list becomes its
			// values: entries that pass every active filter. Example: if the group filter keeps A,
			// B, C and the skill rule matches B, C, D, then B and C are shown.
			charaDataList.Clear();
			foreach(var charaData in escapeCharaDataDict.Values)
			{
				charaDataList.Add(charaData);
			}
		}
		SortCharaList(this.sortType);
	}

	//chara,属性による図鑑表示数絞込み
	public void SetCharaFilter()
	{
		//フィルターされたキャラのcharaIdリストを作成
		for(int j = 0; j < alNumbers.Count; j++)
		{
			// Expects charaDataList to be empty on entry, as SetFilter leaves it. Matches from
			// every selected id are appended, so the result is the union across ids, limited to
			// characters in this scout.
			int filterId = (int)alNumbers[j];
			List<MstCharaData> mCharaList = SortLogic.CharaFilter(filterId);

			// フィルターされたキャラのcharaIdのリストを作ってそれに含まれるcharaIdが、フィルターに引っ掛かるように新しいリストを作る
			for(int i = 0; i < mCharaList.Count; i++)
			{
				MstCharaData chara = mCharaList[i];

				// The Contains check lists a character only once when several selected ids return
				// it.
				if(escapeCharaDataDict.ContainsKey(chara.charaId) && !charaDataList.Contains((escapeCharaDataDict[chara.charaId])))
				{
					charaDataList.Add(escapeCharaDataDict[chara.charaId]);
				}
			}
		}
		//特定キャラによるフィルターされたCharaDataを取得するために、キャラデータを再作成する
		escapeCharaDataDict.Clear();
		foreach(var chara in this.charaDataList)
		{
			escapeCharaDataDict.Add(chara.charaId, chara);
		}
	}

	//skill タイプによる図鑑表示数絞込み
	private void SetSkillFilter()
	{
		// Keeps entries whose appeal skill has a sort_type in selectedSkillType, reading the skill
		// master entry under key 1. Characters whose appeal skill id is missing from the skill
		// master are dropped.
		charaDataList.Clear();
		foreach(var charaData in this.escapeCharaDataDict)
		{
			if(!Cache.mst.skill.ContainsKey(charaData.Value.mChara.appealSkillId))
			{
				continue;
			}

			if(selectedSkillType.Contains(Cache.mst.skill[charaData.Value.mChara.appealSkillId][1].sort_type))
			{
				charaDataList.Add(Cache.mst.scoutChara[scoutData.holdingScoutId][charaData.Value.scoutCharaId]);
			}
		}
		// Rebuilt so that SetFilter reads the skill result from the dictionary.
		escapeCharaDataDict.Clear();
		foreach(var charaData in this.charaDataList)
		{
			escapeCharaDataDict.Add(charaData.charaId, charaData);
		}
	}

	//フィルタリングを全て解除し、全キャラを表示
	public void ResetFilter()
	{
		//テキストの設定
		UtilComponent.SetLabel(lblCharaFliterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);
		UtilComponent.SetLabel(lblSkillFilterBtnName, MST_MESSAGE.FILTER.FILTER_OFF);

		//用無しデータを破棄
		escapeCharaDataDict.Clear();
		// Clears the selections but leaves isCharaFilter and isSkillFilter as they are; SetFilter
		// calls this only when both are already false.
		selectedSkillType.Clear();
		alNumbers.Clear();

		charaDataList.Clear();

		//キャラフィルター前データに戻す
		foreach(var charaData in scoutCharaIdsList)
		{
			charaDataList.Add(charaData);
		}

		//フィルター前のデータでソート
		SortCharaList(this.sortType);
	}

	// 入手済み・未入手キャラのみ表示
	public void OnGetChara()
	{
		// Turning the toggle on removes owned characters from whatever is shown now and does not
		// re-sort, so the current order and other filters stay. Turning it off reruns SetFilter,
		// which rebuilds from the base and also clears this flag.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		if(!isGetFilter)
		{
			isGetFilter = true;
			UtilComponent.SetLabel(lblGetChara, MST_MESSAGE.FILTER.GET_ON);

			//変更前IDのスカウトキャラに変更後IDのスカウトキャラをぶつけて、入手スカウトキャラを割り出す
			IDictionary<int, MstScoutCharaData> changeCharaIds = new Dictionary<int, MstScoutCharaData>();
			for(int i = 0;  i<charaDataList.Count; i++)
			{
				MstScoutCharaData mstScoutCharaData = charaDataList[i];
				// Add throws if two shown entries share a charaId.
				changeCharaIds.Add(mstScoutCharaData.charaId, mstScoutCharaData);
			}

			//入手済みキャラを消去
			foreach(var chara in Cache.user.chara.Values)
			{
				// Ownership is matched by charaId alone, whatever the secret flag. Example: shown
				// A, B, C with B owned leaves A, C; a second owned copy of B finds nothing more to
				// remove.
				if(changeCharaIds.ContainsKey(chara.charaId))
				{
					charaDataList.Remove(Cache.mst.scoutChara[scoutData.holdingScoutId][changeCharaIds[chara.charaId].scoutCharaId]);
				}
			}

			if(charaDataList.Count == 0)
			{
				UtilComponent.SetActive(this.lblNoChara, true);
			}
			else
			{
				UtilComponent.SetActive(this.lblNoChara, false);
			}

			dataListView.InitData<MstScoutCharaData>(charaDataList);
			scrollView.ResetPosition();
		}
		else
		{
			SetFilter();
		}
	}
}
