/*
 * Abstract base for friend list panels that keeps the sort type, the sort direction and a red,
 * green, blue attribute cycle. It updates the sort buttons when these change and offers a
 * comparator for sorting. objCover is shown when a sort action starts and hidden by cancel or
 * UnactiveCover. Subclasses implement loading and saving of the settings. The comparator calls
 * SaveSortParam on its first call after the settings differ from those last recorded.
 */
using UnityEngine;
using System;

abstract public class FriendSortPanelController : PanelController {
	
	[Header ("sort parts")]
	public UILabel lblSortBtnName;
	public UILabel lblSortOrderBtnName;
	public GameObject arrowSortOrderObj;
	public GameObject attributeSortOrderObj;
	public TweenRotation tweenRotationIsSortOrder;

	public UISprite spAttributeSortLeft;
	public UISprite spAttributeSortCenter;
	public UISprite spAttributeSortRight;

	[Header ("panel parts")]
	public GameObject objCover;

	//フレンドソート
	protected bool isSortOrder;
	/// <summary>
	/// isSortOrder true means ascending: label SORT_UP and a comparison sign of 1.
	/// </summary>
	protected APP_DEFINE.FRIEND.FRIEND_SORT_TYPE sortType = APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.PLAY_TIME;
	/// <summary>
	/// Only 1, 2 and 3 are used by the attribute cycle and the comparator.
	/// </summary>
	protected int currentMainAttributeId = 1;	// 赤

	//前回設定したソート
	bool wasSortOrder = true;
	/// <summary>
	/// Starts at the enum's default value until the first comparison records the current type.
	/// </summary>
	private APP_DEFINE.FRIEND.FRIEND_SORT_TYPE sortedType;
	/// <summary>
	/// int.MinValue never equals 1 to 3, so isChangedOrder stays true until the first comparison
	/// records the current values.
	/// </summary>
	private int preMainAttributeId = int.MinValue;
	
	public void OnSortBtn() {
		UtilComponent.SetActive(this.objCover, true);

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// The dialog opens on the current type. Decide goes to SortCallback, and cancel only hides
		// the cover.
		DialogManager.Show<FriendSortDialogController>(false).SetData(new object[]{this.sortType}).SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (object[] args)=>{
			SortCallback((APP_DEFINE.FRIEND.FRIEND_SORT_TYPE)args[0]);
		}).SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (object[] args) =>{
			UtilComponent.SetActive(this.objCover, false);
		});
	}

	public virtual void OnIsSortOeder() {
		UtilComponent.SetActive(this.objCover, true);

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// For attribute sort the button steps the color cycle instead of flipping the direction.
		switch(this.sortType) {
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE:
			this.SetAttributeSortOrder();
			break;
		default:
			this.isSortOrder = !this.isSortOrder;
			// The arrow tween rotation is toggled so the arrow follows the new direction.
			this.tweenRotationIsSortOrder.Toggle();
			this.SetSortOrderBtnName();
			break;
		}
	}

	//属性別ソートの１サイクル：赤→緑→青（1→2→3→1）
	protected void SetAttributeSortOrder() {
		// Any value outside 1 to 3 is left unchanged and only recolored.
		switch(this.currentMainAttributeId) {
		case 1:
			this.currentMainAttributeId = 2;
			break;
		case 2:
			this.currentMainAttributeId = 3;
			break;
		case 3:
			this.currentMainAttributeId = 1;
			break;
		}
		this.SetAttributeSortColor();
	}

	protected void InitSortPanel() {

		// sortNameDic must contain sortType. When the loaded direction is ascending and differs
		// from the last saved settings, the tween is toggled once so the arrow matches.
		UtilComponent.SetLabel (this.lblSortBtnName, APP_DEFINE.FRIEND.sortNameDic[sortType]);

		//前回設定したデータと違う場合はTweenを戻す．
		if(this.isSortOrder && this.isChangedOrder) {
			//前回と違うとき
			//Tweenが未設定または昇順で設定されている
			this.tweenRotationIsSortOrder.Toggle();
		}

		this.SetSortOrderBtnName();
	}

	//ソート順のボタンにテキストを指定
	void SetSortOrderBtnName() {
		// Attribute sort shows the three-color indicator; every other type shows the arrow and an
		// up or down label.
		switch(this.sortType) {
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE:
			UtilComponent.SetActive(this.arrowSortOrderObj, false);
			UtilComponent.SetActive(this.attributeSortOrderObj, true);
			this.SetAttributeSortColor();
			break;
		default:
			UtilComponent.SetActive(this.arrowSortOrderObj, true);
			UtilComponent.SetActive(this.attributeSortOrderObj, false);
			if(isSortOrder) {
				UtilComponent.SetLabel(this.lblSortOrderBtnName, MST_MESSAGE.SORT.SORT_UP);
			} else {
				UtilComponent.SetLabel(this.lblSortOrderBtnName, MST_MESSAGE.SORT.SORT_DOWN);
			}
			break;
		}
	}

	//現在設定している属性ソート設定の色を設定する
	protected void SetAttributeSortColor() {

		// Converts the int to MAIN_ATTRIBUTE and takes the three sprite names for that color from
		// the table.
		APP_DEFINE.GALLERY.MAIN_ATTRIBUTE mainAttributeId = UtilComponent.ConvertEnumVaule<APP_DEFINE.GALLERY.MAIN_ATTRIBUTE>(this.currentMainAttributeId);
		UtilComponent.SetSprite(this.spAttributeSortLeft, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[mainAttributeId][0]);
		UtilComponent.SetSprite(this.spAttributeSortCenter, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[mainAttributeId][1]);
		UtilComponent.SetSprite(this.spAttributeSortRight, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[mainAttributeId][2]);
	}

	protected virtual void SortCallback(APP_DEFINE.FRIEND.FRIEND_SORT_TYPE sortType) {
		// sortNameDic must contain the new type. Only type and buttons change here, and the list
		// is not sorted.
		UtilComponent.SetLabel (this.lblSortBtnName, APP_DEFINE.FRIEND.sortNameDic[sortType]);

		this.sortType = sortType;
		this.SetSortOrderBtnName();

		switch(this.sortType) {
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE:
			UtilComponent.SetActive(this.arrowSortOrderObj, false);
			UtilComponent.SetActive(this.attributeSortOrderObj, true);
			break;
		default:
			UtilComponent.SetActive(this.arrowSortOrderObj, true);
			UtilComponent.SetActive(this.attributeSortOrderObj, false);
			break;
		}
	}

	protected void UnactiveCover() {
		UtilComponent.SetActive(this.objCover, false);
	}

	/// <summary>
	/// Same effect as the overload without arguments; the Access argument is ignored.
	/// </summary>
	protected void UnactiveCover(Access access) {
		UtilComponent.SetActive(this.objCover, false);
	}

	//リストの並び順の条件を設定する
	protected int SortFrindList(FriendListDataView dataViewA, FriendListDataView dataViewB) {

		FriendParamData friendParamDataA = dataViewA.friendData;
		FriendParamData friendParamDataB = dataViewB.friendData;
		return this.SortFrindList(friendParamDataA, friendParamDataB);
	}

	//リストの並び順の条件を設定する
	protected int SortFrindList(FriendParamData friendParamDataA, FriendParamData friendParamDataB) {
		// Records the settings and saves once for each change, since after recording, later
		// comparisons see no difference.
		if(this.isChangedOrder) {
			//ソート順変更時はPrefsをセットする
			this.wasSortOrder = this.isSortOrder;
			this.sortedType = this.sortType;
			this.preMainAttributeId = this.currentMainAttributeId;
			this.SaveSortParam();
		}

		//基本的には降順(昇順の場合は値の正負の符号を逆にして比較)
		int rightSortFlag = this.isSortOrder ? 1 : -1;
		int result = 0;
		switch (this.sortType) {
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.PLAY_TIME:
			{
				TimeSpan friendALstLoginTimeSpan = AppDateTime.GetDateTime() - friendParamDataA.lastLoginDate;
				TimeSpan friendBLstLoginTimeSpan = AppDateTime.GetDateTime() - friendParamDataB.lastLoginDate;
				// A logged in 10 s ago and B 100 s ago give -90. With isSortOrder false this
				// becomes 90.
				result = (int)friendALstLoginTimeSpan.TotalSeconds - (int)friendBLstLoginTimeSpan.TotalSeconds;
			}
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.REGIST_DATE:
			{
				TimeSpan friendAUpdateDateTimeSpan = AppDateTime.GetDateTime() - friendParamDataA.friendUpdateDate;
				TimeSpan friendBUpdateDateTimeSpan = AppDateTime.GetDateTime() - friendParamDataB.friendUpdateDate;
				result = (int)friendAUpdateDateTimeSpan.TotalSeconds - (int)friendBUpdateDateTimeSpan.TotalSeconds;
			}
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.RANK:
			// Rank difference; equal ranks give 0.
			result = friendParamDataA.rank - friendParamDataB.rank;
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.RARE:
			{
				// Both main center character ids must be present in Cache.mst.chara, or the lookup
				// fails.
				MstCharaData mstCharaDataA = Cache.mst.chara[friendParamDataA.mainCenterCharaId];
				MstCharaData mstCharaDataB = Cache.mst.chara[friendParamDataB.mainCenterCharaId];
				result = mstCharaDataA.rareId - mstCharaDataB.rareId;
			}
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.PARAMETER:
			{	
				// Sums the red, green and blue values, each cast to int, into one parameter total.
				int friendAparameterCount = (int)friendParamDataA.mainCenterCharaRedValue
					+ (int)friendParamDataA.mainCenterCharaGreenValue
					+ (int)friendParamDataA.mainCenterCharaBlueValue;
				int friendBparameterCount = (int)friendParamDataB.mainCenterCharaRedValue
					+ (int)friendParamDataB.mainCenterCharaGreenValue
					+ (int)friendParamDataB.mainCenterCharaBlueValue;
				result = friendAparameterCount - friendBparameterCount;
			}
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE:
			{
				MstCharaData mstCharaDataA = Cache.mst.chara[friendParamDataA.mainCenterCharaId];
				MstCharaData mstCharaDataB = Cache.mst.chara[friendParamDataB.mainCenterCharaId];

				int attributeA = 0;
				int attributeB = 0;
				// Weights come from the table for the current cycle color. An id outside 1 to 3
				// leaves both at 0, so all friends compare equal.
				switch(this.currentMainAttributeId) {
				case 1:
					attributeA = APP_DEFINE.FRIEND.sortRedAttributeValueDic[mstCharaDataA.mainAttributeId];
					attributeB = APP_DEFINE.FRIEND.sortRedAttributeValueDic[mstCharaDataB.mainAttributeId];
					break;
				case 2:
					attributeA = APP_DEFINE.FRIEND.sortGreenAttributeValueDic[mstCharaDataA.mainAttributeId];
					attributeB = APP_DEFINE.FRIEND.sortGreenAttributeValueDic[mstCharaDataB.mainAttributeId];
					break;
				case 3:
					attributeA = APP_DEFINE.FRIEND.sortBlueAttributeValueDic[mstCharaDataA.mainAttributeId];
					attributeB = APP_DEFINE.FRIEND.sortBlueAttributeValueDic[mstCharaDataB.mainAttributeId];
					break;
				}

				result = attributeA - attributeB;
			}
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE_RED:
			result = (int)friendParamDataA.mainCenterCharaRedValue - (int)friendParamDataB.mainCenterCharaRedValue;
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE_GREEN:
			result = (int)friendParamDataA.mainCenterCharaGreenValue - (int)friendParamDataB.mainCenterCharaGreenValue;
			break;
		case APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE_BLUE:
			result = (int)friendParamDataA.mainCenterCharaBlueValue - (int)friendParamDataB.mainCenterCharaBlueValue;
			break;
		default:
			result = 0;
			break;
		}
		if(this.sortType == APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE) {
			// The attribute order comes from the color cycle, so the direction flag is not
			// applied.
			rightSortFlag = 1;	//属性ソートは昇降順の概念がない
		}
		return result * rightSortFlag;
	}

	//前回設定したソートと違うか
	protected bool isChangedOrder {
		get {
			// True when direction, type or attribute color differs from the values recorded at the
			// last save.
			if(this.isSortOrder == this.wasSortOrder && this.sortType == this.sortedType && this.currentMainAttributeId == this.preMainAttributeId) {
				return false;
			} else {
				return true;
			}
		}
	}

	//読込：フレンドソートの設定
	protected abstract void LoadSortParam();
	//保存：フレンドソートの設定
	protected abstract void SaveSortParam();
}
