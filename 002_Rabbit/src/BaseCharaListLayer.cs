/*
 * Panel class behind the character list screens, holding references to the list grid, sort
 * controls, side menu and storage-only widgets. The panel's mode is the CHARA_LIST_TYPE read
 * through charaListDispOpt, and both isStorage and CalcSelectItems branch on it. The selection
 * helpers walk Cache.charaSynthesisData.selectionMatChara and skip every entry whose Type is not
 * CARD. Only card selections feed the unique id list, the rarity check, the secret check and the
 * brooch check. CalcSelectItems turns the same shared selection into the side-menu count and total
 * labels, and currentTabButton maps the stored tabType onto tabButtons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Object = UnityEngine.Object;

/// <summary>
/// 合成キャラ一覧
/// </summary>
public class BaseCharaListLayer : PanelController
{
	/// <summary>
	/// 一覧表示ので使う親Obj
	/// </summary>
	public Transform trParent;
	/// <summary>
	/// ソートボタンLabel
	/// </summary>
	public UILabel lblSortBtnName;
	/// <summary>
	/// スクロールバー
	/// </summary>
	public UIScrollView scrollView;
	/// <summary>
	/// リストを管理しているグリッドコンポーネント
	/// </summary>
	public UIGrid grid;

	public DataViewListComponent dataListView;

	/// <summary>
	/// Values are numbered explicitly from 0 to 12, and the list-type switches in this class
	/// compare against these members.
	/// </summary>
	public enum CHARA_LIST_TYPE
	{
		/// <summary>なし</summary>
		NONE = 0,
		/// <summary>キャラ一覧</summary>
		LIST = 1,
		/// <summary>販売</summary>
		SALE = 2,
		/// <summary>編成</summary>
		FORMATION = 3,
		POWERUP = 4,
		/// <summary>覚醒</summary>
		AROUSAL = 5,
		OVERLIMIT = 6,
		MATLIST = 7,
		F_GROUPSET = 8,
		STORAGE_LIST = 9,
		STORAGE_SELL = 10,
		MOVE_TO_LIST = 11,
		MOVE_TO_STORAGE = 12
	}

	[HeaderAttribute("Tab Menu")]
	public CharaListTabButtons[] tabButtons;

	/// <summary>
	/// Each of these three views casts panelDispOpt with as, so it returns null when the option is
	/// of another type.
	/// </summary>
	public CharaListPanelDisplayOption charaListDispOpt { get { return panelDispOpt as CharaListPanelDisplayOption; } }
	public CharaSalePanelDisplayOption charaSaleDispOpt { get { return panelDispOpt as CharaSalePanelDisplayOption; } }
	public CharaStorageSellPanelDisplayOption charaStorageSellDispOpt { get { return panelDispOpt as CharaStorageSellPanelDisplayOption; } }

	protected bool isStorage
	{
		// True for STORAGE_LIST, STORAGE_SELL and MOVE_TO_LIST only. MOVE_TO_STORAGE and every
		// other type give false. It reads charaListDispOpt, so panelDispOpt must be a
		// CharaListPanelDisplayOption.
		get { return charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.STORAGE_LIST) || charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.STORAGE_SELL) || charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.MOVE_TO_LIST); }
	}

	protected IDictionary<string, CharaListInfo> charaDict;

	protected APP_DEFINE.SORT.CARD_TAB_TYPE tabType;

#region UI SideMenu
	[HeaderAttribute("Side Menu")]
	public GameObject SelectInfoObj;
	public GameObject ResetObj;
	public GameObject RunObj;
	public UILabel lblResetObj;
	public UILabel lblRunObj;
	public UISprite spRunShadow;
	public BoxCollider colRunObj;
	
	/// <summary>
	/// 選択したコスト
	/// </summary>
	public UILabel lblSelectNum;
	/// <summary>
	/// 合計金額
	/// </summary>
	public UILabel lblTotalValue;
	public GameObject iconGold;
	public GameObject iconExp;
#endregion

	/// <summary>
	/// ソート順昇順降順矢印UI
	/// </summary>
	public GameObject arrowSortOrderObj;
	
	/// <summary>
	/// ソート属性順昇順降順矢印UI
	/// </summary>
	public GameObject attributeSortOrderObj;
	
	/// <summary>
	/// 説明文
	/// </summary>
	public UILabel lblExplainText;
	
	/// <summary>
	/// 保管所の選択中説明文.
	/// </summary>
	public UILabel lblStorageExplainText;
	
	/// <summary>
	/// ソートフィルターLabel
	/// </summary>
	public UILabel lblFilter;
	
	/// <summary>
	/// ソートフィルターObj
	/// </summary>
	public GameObject objFilterLabel;

	public UIGrid sortButtonLabelGrid;

	public UISprite spAttributeSortLeft;

	public UISprite spAttributeSortCenter;

	public UISprite spAttributeSortRight;

	/// <summary>
	/// １フレーム遅らせてリポジションするためのフレーム数カウント用
	/// </summary>
	[SerializeField]
	protected int WaitFrameForReposition = 6;

	protected string pinkButtonSpriteName = "btn_square_pink";

#region UI Only CharaStrage

	[HeaderAttribute("Only Storage")]
	[SerializeField]
	protected GameObject ObjTransition;
	[SerializeField]
	protected UILabel lblTransition;
	[SerializeField]
	protected UISprite sprTransition;
	[SerializeField]
	protected GameObject ObjMove;
	[SerializeField]
	protected UILabel lblMove;
	[SerializeField]
	protected GameImageView imgKinakoNotice;
#endregion

	/// <summary>
	/// 編成対象キャラを取得する
	/// </summary>
	/// <returns></returns>
	protected List<object> GetSelectedCharaId()
	{
		// First-selection order is kept, and repeated unique ids are dropped by a linear Contains
		// check, so a character picked twice appears once. An empty selection yields an empty
		// list.
		List<object> resultCharaIds = new List<object>();
		// 選んだキャラ一覧にキャラ入ってたら
		foreach (SelectCharaData ele in Cache.charaSynthesisData.selectionMatChara)
		{
			// パズルの場合は合わせたキャラのみ探索する
			if (ele.Type != APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD)
			{
				continue;
			}

			// 対象のキャラがすでにリストにあれば処理しない
			if (resultCharaIds.Contains(ele.UserCharaData.charaUniqueId))
			{
				continue;
			}
			// リストに入ってなかったらリスト追加
			resultCharaIds.Add(ele.UserCharaData.charaUniqueId);
		}
		return resultCharaIds;
	}

	/// <summary>
	/// レア度がSR以上かどうか
	/// </summary>
	/// <returns></returns>
	protected bool IsRarityMoreSR()
	{
		foreach (SelectCharaData ele in Cache.charaSynthesisData.selectionMatChara)
		{
			// パズルの場合は合わせたキャラのみ探索する
			if (ele.Type != APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD)
			{
				continue;
			}
			// Compares the raw rareId: the first card entry above 2 returns true at once. An empty
			// selection, or one with no card entries, returns false.
			if (ele.UserCharaData.mstChara.rareId > 2)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// シークレット合成道具を含んでいるかどうか
	/// </summary>
	/// <returns></returns>
	protected bool IsSelectSecret()
	{
		foreach (SelectCharaData selectData in Cache.charaSynthesisData.selectionMatChara)
		{
			// パズルの場合は合わせたキャラのみ探索する
			if (selectData.Type != APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD)
			{
				continue;
			}
			// Same scan as the rarity check: the first card with isSecret set ends the loop with
			// true.
			if (selectData.UserCharaData.isSecret)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// ブローチ装備済みの合成道具が含まれているかどうか
	/// </summary>
	/// <returns></returns>
	protected bool IsSelectBrooch()
	{
		foreach (SelectCharaData selectData in Cache.charaSynthesisData.selectionMatChara)
		{
			// パズルの場合は合わせたキャラのみ探索する
			if (selectData.Type != APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD)
			{
				continue;
			}

			// The user cache is asked for the brooches equipped on this unique id, and any
			// non-empty list counts as a match.
			if (Cache.user.GetCharaEquipBroochDataList(selectData.UserCharaData.charaUniqueId).Count > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 現在選んでるアイテムから経験値、素材money計算数計算
	/// </summary>
	protected void CalcSelectItems()
	{
		// Only MATLIST, SALE and STORAGE_SELL update the labels. Other list types leave both
		// labels as they were.
		switch (charaListDispOpt.charaListType)
		{
			case CHARA_LIST_TYPE.MATLIST:
				// Experience is computed from the base character's main attribute, the whole
				// selection list and the campaign bonus value looked up for the base character's
				// id.
				int exp = CalculatingFormula.GetExp(
					Cache.charaSynthesisData.selectedBaseChara.mstChara.mainAttributeId,
					Cache.charaSynthesisData.selectionMatChara,
					Cache.mst.GetBonusValueByCharaId(
						APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP,
						Cache.charaSynthesisData.selectedBaseChara.charaId
					)
				);
				
				// The count shown is selectionMatCharaCount, formatted with the character entry of
				// DROP_UNIT_FORMAT, and not the length of the selection list.
				UtilComponent.SetLabel(
					lblSelectNum,
					string.Format(
						APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.CHARA],
						Cache.charaSynthesisData.selectionMatCharaCount
					)
				);
				
				// "{0:#,0}" adds thousands separators and no decimals: 12345 shows as 12,345, and
				// 0 shows as 0.
				UtilComponent.SetLabel(
					lblTotalValue,
					string.Format("{0:#,0}", exp)
				);
				break;
			case CHARA_LIST_TYPE.SALE:
			case CHARA_LIST_TYPE.STORAGE_SELL:
				UtilComponent.SetLabel(
					lblSelectNum,
					string.Format(
						APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.CHARA],
						Cache.charaSynthesisData.selectionMatCharaCount
					)
				);
				
				// Sale modes show the summed sale price of the selection in place of experience,
				// beside the same count label.
				UtilComponent.SetLabel(
					lblTotalValue,
					string.Format(
						"{0:#,0}", 
						CalculatingFormula.GetSaleSumPrice(Cache.charaSynthesisData.selectionMatChara)
					)
				);
				break;

		}
	}

	/// <summary>
	/// 現在の選択中タブデータを返します。
	/// </summary>
	protected CharaListTabButton currentTabButton
	{
		get
		{
			// The enum's int value is used as the array position, not the Key of each entry, so
			// tabButtons must be ordered by CARD_TAB_TYPE value. A value past the array end throws
			// IndexOutOfRangeException.
			int index = (int)tabType;
			
			return tabButtons[index].Value;
		}
	}

	/// <summary>
	/// UR限界突破対象のキャラであるかを返す.
	/// </summary>
	protected bool IsPossibleArousalUR(MstCharaData charaData)
	{
		// All three conditions must hold: rareId exactly 4, a positive overlimitCharaId, and that
		// id present in the master chara table. The && chain skips the dictionary lookup when the
		// id is 0 or below.
		return charaData.rareId == 4 && 
				   0 < charaData.overlimitCharaId && 
				   Cache.mst.chara.ContainsKey(charaData.overlimitCharaId);
	}
}
