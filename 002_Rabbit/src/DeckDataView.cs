/*
 * Fills a deck panel: the deck name, red/blue/green attribute values for the deck, the support
 * member and the total, the center skill text, the main-deck marker, the event-skill blink text
 * and one character view per deck slot. InitLive and InitFormation both end in Init, which stores
 * the deck, support data and callback, then runs SetUserDeckInfo, CreateDeckSlotChara and
 * SetEventSkillInfo in that order. SetActiveBroochData has to be called before Init, because Init
 * reads the brooch list and flag it stores. Live mode also switches off slot skill effects for
 * characters without event skills and hands the deck-change stream to the brooch effects. Slot
 * taps reach the callback given to Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class DeckDataView : BaseDataView
{
	// ラベル //
	public UILabel lbldeckName;							// デッキの名前
	public Transform centerChara;							// 中央アイコン
	public UIGrid slotChara;							// スロットのアイコン
	public UILabel deckAttributeGreen;					// デッキの属性　緑
	public UILabel deckAttributeRed;						// 　　〃　　　　　赤
	public UILabel deckAttributeBlue;					// 　　〃　　　　　青
	public UILabel friendAttributeGreen;					// 登録した先輩属性　緑
	public UILabel friendAttributeRed;					// 　　　　〃　　　　　赤
	public UILabel friendAttributeBlue;					// 　　　　〃　　　　　青
	public UILabel totalAttributeGreen;					// 合計属性　緑
	public UILabel totalAttributeRed;						// 　〃　　　赤
	public UILabel totalAttributeBule;					// 　〃　　　青

	/// <summary>
	/// When true, every attribute label goes through Util.GetLeadingAndSeparatFormatValue with
	/// group size 3, separator "," and pad "0". The three widths below are used for the deck,
	/// support and total rows in that order.
	/// </summary>
	public bool useLeadingAndSeparatedFormat = false;	// 数字の前部に0を埋める＆3桁区切り（000,000,000)
	public int leadingDeckLength = 6;
	public int leadingSupportLength = 5;
	public int leadingTotalLength = 6;

	/// <summary>
	/// When false, the slot views get no press handler, so tapping a slot does nothing.
	/// </summary>
	public bool isChangeDeckFormation = true;			// デッキスロットを変更できるかどうか

	// 先輩 //
	public UILabel centerSkill;							// スキル名
	public UILabel centerSkillDescription;				// スキル説明

	// コンポーネント //
	public UITable centerSkillTable;

	/// <summary>
	/// Used only when useLeadingAndSeparatedFormat is false; with a comma-grouping culture, 1234567
	/// shows as "1,234,567".
	/// </summary>
	public string attributeFormat = "{0:#,0}";			// 属性の表示フォーマット
	
	// データ //
	public UserDeckData userDeckData;					// デッキデータ
	public FriendParamData supportParamData;			// 助っ人データ

	public ButtonComponent deckNameBtn;					// 名前変更ボタン
	public ButtonComponent selectMainBtn;					// デフォルトに戻すボタン
	public GameObject notMainDeck;						// 非デフォルトオブジェクト
	public GameObject mainDeck;							// デフォルトオブジェクト

	public BlinkTextList blinkTextEventSkillEffect;				// イベントスキルのブリンク
	public UILabel lblEventSkill;

	public GameObject objStatusUpButton;								// パッシブスキルアップボタン

	#region BroochData

    [SerializeField]
    private GameObject objActiveBroochButton;

	/// <summary>
	/// Only stores the values. They take effect on the next Init (slot creation and the brooch
	/// button) and in OnActiveBroochButton.
	/// </summary>
	public void SetActiveBroochData(IEnumerable<int> _activeBroochIdList, bool _hasBrooch)
	{
		activeBroochIdList = _activeBroochIdList;
		hasBrooch = _hasBrooch;
	}

	#region private

	private IEnumerable<int> activeBroochIdList;

	private bool hasBrooch = false;

	#endregion

	#endregion

	#region ChengeColor

	[SerializeField]
	private UIWidget changeTopColorParts;

	[SerializeField]
	private UISprite changeBackColorParts;

	[SerializeField]
	private Color normalColor;

	[SerializeField]
	private Color recommendTopColor;

	[SerializeField]
	private GameObject leftArrow;

	[SerializeField]
	private GameObject rightArrow;

	public bool isDisplayCharaDetail = true;

	#endregion

	/// <summary>
	/// Set by InitLive (true) or InitFormation (false). Calling Init directly keeps whatever value
	/// was set last, which is false by default.
	/// </summary>
	private bool isLive;
	/// <summary>
	/// Only forwarded to each filled slot's brooch effect while live.
	/// </summary>
	private IObservable<int> onDeckChangedAsObservable;

	private Action<BaseDataView> selectCallBack;

	/// <summary>
	/// Live entry point: records the mode and the deck-change stream first, because Init reads both
	/// while it builds the slots.
	/// </summary>
	public void InitLive(UserDeckData deckData, FriendParamData supportData, IObservable<int> _onDeckChangedAsObservable, Action<BaseDataView> callback = null)
	{
		this.isLive = true;
		this.onDeckChangedAsObservable = _onDeckChangedAsObservable;
		this.Init(deckData, supportData, callback);
	}

	/// <summary>
	/// Formation entry point with no support data, so the support row shows 0 and the passive
	/// update in SetUserDeckInfo is skipped.
	/// </summary>
	public void InitFormation(UserDeckData deckData, Action<BaseDataView> callback = null)
	{
        this.isLive = false;
		this.Init(deckData, null, callback);
	}

	public void Init(UserDeckData deckData,FriendParamData supportData, Action<BaseDataView> callback = null)
	{
		this.userDeckData = deckData;		// 情報
		this.supportParamData = supportData;
		this.selectCallBack = callback;

		// Runs before the slots are built, so SetPassiveUpStatus has already been applied to the
		// deck data before the slot views and the isUpStatus check below read it.
		SetUserDeckInfo();					// ユーザデッキ情報を設定

		CreateDeckSlotChara(this.activeBroochIdList);	// スロットのキャラをつくる

		SetEventSkillInfo();

		// パッシブスキル更新アイコンの表示切替
		UtilComponent.SetActive(this.objStatusUpButton, deckData.isUpStatus);

		// The brooch button shows if either the stored flag or the deck's own brooch passive-up
		// status is true.
		GameObjectExtension.SafeActive(this.objActiveBroochButton,
			this.hasBrooch || deckData.HasBroochPassiveUpStatus);
	}

	public void SetUserDeckInfo()
	{
		// デッキ名
		UtilComponent.SetLabel(lbldeckName, userDeckData.name);

		// The passive status is updated only when support data exists, so formation mode leaves
		// the deck data unchanged.
		if (this.supportParamData != null)
		{
			// 各ユーザーデータセットパッシブ更新
			userDeckData.SetPassiveUpStatus(this.supportParamData);	
		}


		// デッキ属性更新
		int redTotal = userDeckData.sumAttributeRedValue;					// デッキの属性合計値
		int blueTotal = userDeckData.sumAttributeBlueValue;
		int greenTotal = userDeckData.sumAttributeGreenValue;

		int sumRedTotal = redTotal;					// 合計値
		int sumBlueTotal = blueTotal;
		int sumGreenTotal = greenTotal;

		// These stay 0 without support data. The casts to int drop any fractional part of the
		// support values.
		int supportRedValue = 0;						// センターの属性値
		int supportBlueValue = 0;
		int supportGreenValue = 0;

		if (this.supportParamData != null)
		{
			supportRedValue = (int)this.supportParamData.mainCenterCharaRedValue;		// センターの属性値
			supportBlueValue = (int)this.supportParamData.mainCenterCharaBlueValue;
			supportGreenValue = (int)this.supportParamData.mainCenterCharaGreenValue;
		}

		// Both branches fill the same nine labels; only the formatting differs.
		if (this.useLeadingAndSeparatedFormat)
		{
			UtilComponent.SetLabel(deckAttributeRed, Util.GetLeadingAndSeparatFormatValue(redTotal, leadingDeckLength,3,",","0",false));		// デッキ属性
			UtilComponent.SetLabel(deckAttributeBlue, Util.GetLeadingAndSeparatFormatValue(blueTotal, leadingDeckLength,3,",","0",false));
			UtilComponent.SetLabel(deckAttributeGreen, Util.GetLeadingAndSeparatFormatValue(greenTotal, leadingDeckLength,3,",","0",false));

			UtilComponent.SetLabel(friendAttributeRed, Util.GetLeadingAndSeparatFormatValue(supportRedValue, leadingSupportLength,3,",","0",false));		// サポート属性
			UtilComponent.SetLabel(friendAttributeBlue, Util.GetLeadingAndSeparatFormatValue(supportBlueValue, leadingSupportLength,3,",","0",false));
			UtilComponent.SetLabel(friendAttributeGreen, Util.GetLeadingAndSeparatFormatValue(supportGreenValue, leadingSupportLength,3,",","0",false));

			UtilComponent.SetLabel(totalAttributeRed, Util.GetLeadingAndSeparatFormatValue(sumRedTotal, leadingTotalLength,3,",","0",false));		// 合計値
			UtilComponent.SetLabel(totalAttributeBule, Util.GetLeadingAndSeparatFormatValue(sumBlueTotal, leadingTotalLength,3,",","0",false));
			UtilComponent.SetLabel(totalAttributeGreen, Util.GetLeadingAndSeparatFormatValue(sumGreenTotal, leadingTotalLength,3,",","0",false));
		}
		else
		{
			UtilComponent.SetLabel(deckAttributeRed, string.Format(attributeFormat, redTotal));		// デッキ属性
			UtilComponent.SetLabel(deckAttributeBlue, string.Format(attributeFormat, blueTotal));
			UtilComponent.SetLabel(deckAttributeGreen, string.Format(attributeFormat, greenTotal));

			UtilComponent.SetLabel(friendAttributeRed, string.Format(attributeFormat, supportRedValue));		// サポート属性
			UtilComponent.SetLabel(friendAttributeBlue, string.Format(attributeFormat, supportBlueValue));
			UtilComponent.SetLabel(friendAttributeGreen, string.Format(attributeFormat, supportGreenValue));

			UtilComponent.SetLabel(totalAttributeRed, string.Format(attributeFormat, sumRedTotal));		// 合計値
			UtilComponent.SetLabel(totalAttributeBule, string.Format(attributeFormat, sumBlueTotal));
			UtilComponent.SetLabel(totalAttributeGreen, string.Format(attributeFormat, sumGreenTotal));
		}

		// センタースキルの表示
		if (userDeckData.centerCharaData != null)
		{
			// センタースキル「名前」
			UtilComponent.SetLabel(centerSkill, userDeckData.centerCharaData.centerSkillName);
			// センタースキル「説明文」
			UtilComponent.SetLabel(centerSkillDescription, userDeckData.centerCharaData.centerSkillComment);

			// Repositions the table after the skill name and description change, so rows of
			// different height do not overlap.
			if(this.centerSkillTable != null)
			{
				this.centerSkillTable.Reposition();
			}
		}
		else
		{
			// A deck with no center character shows the fixed no-skill messages instead.
			UtilComponent.SetLabel(centerSkill, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_CENTER);	// スキルなし 
			UtilComponent.SetLabel(centerSkillDescription, MST_MESSAGE.CHARA.CHARA_NO_SKILL);		// スキルなし 
		}


		// Exactly one of the main and non-main markers is active.
		UtilComponent.SetActive(this.notMainDeck, !userDeckData.isMain);	// デフォルトアイコンの表示切り替え
		UtilComponent.SetActive(this.mainDeck, userDeckData.isMain);
	}
	
	/// <summary>
	/// Recommended decks use the recommend tint and the "recommend_frame" sprite; other decks use
	/// the normal color and "deck_frame2". Each arrow is hidden when its flag is true and shown
	/// when it is false.
	/// </summary>
	public void ChangeColorParts(bool isRecommed,bool isLeft,bool isRight)
	{
		if (isRecommed)
		{
			this.changeTopColorParts.color = this.recommendTopColor;
			this.changeBackColorParts.spriteName = "recommend_frame";
		}
		else
		{
			this.changeTopColorParts.color = this.normalColor;
			this.changeBackColorParts.spriteName = "deck_frame2";
		}

		// 戻るＢＴＮ、進むＢＴＮの設定
		UtilComponent.SetActive(this.leftArrow, !isLeft);
		UtilComponent.SetActive(this.rightArrow, !isRight);
	}

	#region CharaSlot生成

	/// <summary>
	/// Returns without doing anything when no grid is assigned. Otherwise it clears the grid's old
	/// children, so a rebuild does not duplicate views, and creates one view per slotList entry,
	/// including empty slots whose value is null.
	/// </summary>
	public void CreateDeckSlotChara(IEnumerable<int> activeBroochIdList)
	{
		if( this.slotChara == null )
		{
			return;
		}

		UtilComponent.DestroyChildren(this.slotChara.transform);
		foreach (var kvp in userDeckData.slotList)
		{
			CharaDataView charaObj = PrefabBehaviour.Load<CharaDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, this.slotChara.transform);
			charaObj.ViewWillApper();
			charaObj.isDisplayCharaDetail = this.isDisplayCharaDetail;					// キャラ情報を勝手に表示するかどうか

			// Becomes true only in live mode, for a filled slot whose character has a null or
			// empty event-skill list. In formation mode it is always false.
			bool skilleffect_off = false;
			if (this.isLive)
			{
                if (kvp.Value != null)
                {
                    var eventSkillList = MusicInterfaceGetDeck.GetEventSkill(kvp.Value.mstChara);
                    if (eventSkillList == null || eventSkillList.Count == 0)
                    {
                        skilleffect_off = true;
                    }
                }
			}

            charaObj.InitDeckSlot(kvp.Value, this.userDeckData, kvp.Key, skilleffect_off);

			// Empty slots get no brooch icons or effect.
			if( kvp.Value != null )
			{
                List<UserBroochData> broochList = Cache.user.GetCharaEquipBroochDataList(kvp.Value.charaUniqueId);
				charaObj.SetBroochIcon(broochList);

				// ブローチエフェクトを出すかの判別・表示
				if (this.isLive)
				{
                    charaObj.ShowBroochIconEffect(activeBroochIdList, this.userDeckData.deckNo, this.onDeckChangedAsObservable);
				}
			}

			if( this.isChangeDeckFormation )
			{
				charaObj.InitBtn(charaObj.pressBtn, this.OnSelectCallBack);
			}
			if(charaObj.userCharaData != null)
			{
				charaObj.CheckURParticle();
			}
		}
	}

	#endregion

	/// <summary>
	/// Null-safe forward of a slot tap to the callback given to Init.
	/// </summary>
	private void OnSelectCallBack(BaseDataView baseDataView)
	{
		if(this.selectCallBack != null)
		{
			this.selectCallBack(baseDataView);
		}
	}

	#region EventSkill

	/// <summary>
	/// Builds the blink text lines from the event skills of the deck plus the support member. For
	/// each skill-type group, CHANGE_SE entries overwrite _changeSE, other non-item entries add to
	/// it, and TARGET_ITEM_COUNT_UP entries are summed per target id, using the first liveComment
	/// as the format. For example, item-up values 10 and 20 for target 5 give one line formatted
	/// with 30, while boosts of 5 and 10 format the group's last liveComment with 15.
	/// </summary>
	void SetEventSkillInfo()
	{
		Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, List<MstEventSkillData>> _skillDataDict = MusicInterfaceGetDeck.GetEventSkillDatas(this.userDeckData, this.supportParamData);
		
		// The blink object is shown only when at least one skill group exists; the heading label
		// is set in both cases.
		bool isActiveSkill = _skillDataDict.Count > 0;
		UtilComponent.SetActive(blinkTextEventSkillEffect, isActiveSkill);

		UtilComponent.SetLabel(lblEventSkill, MST_MESSAGE.EVENT.EVENT_SKILL);

		if(!isActiveSkill)
		{
			return;
		}

		var _textList = new List<string>(); 
		foreach (KeyValuePair<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, List<MstEventSkillData>> _skillList in _skillDataDict)
		{
			var _changeSE = 0;													// 曲再生ＳＥ変更
			var _skillDescription = string.Empty;								// イベントスキルの説明文

			var _effectMap = new Dictionary<int, int>();
			var _iconName = new Dictionary<int, string>();
			foreach (var _skillType in _skillList.Value)
			{
				if (_skillType.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.CHANGE_SE)
				{
					_changeSE = _skillType.effectValue;
				}
				else if (_skillType.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP)
				{
					if(!_effectMap.ContainsKey(_skillType.effectTargetId))
					{
						_effectMap.Add(_skillType.effectTargetId, 0);
					}

					_effectMap[_skillType.effectTargetId] += _skillType.effectValue;

					if (!_iconName.ContainsKey(_skillType.effectTargetId))
					{
						_iconName.Add(_skillType.effectTargetId, _skillType.liveComment);
					}
				}
				else
				{
					_changeSE += _skillType.effectValue;		//	ブーストなど
				}

				// Ends as the last entry's comment, which is the format used by the default case
				// below.
				_skillDescription = _skillType.liveComment;
			}

			switch (_skillList.Key)
			{
				case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP:
					foreach (var _effect in _effectMap)
					{
						_textList.Add(string.Format(_iconName[_effect.Key], _effect.Value));
					}
					break;
				default:
					_textList.Add(string.Format(_skillDescription, _changeSE));
					break;
			}
		}

		if (blinkTextEventSkillEffect != null)
		{
			// Receives every collected line, in the order the groups were enumerated.
			blinkTextEventSkillEffect.InitBlinkText(_textList);
		}

	}

	#endregion

	/// <summary>
	/// Plays the confirm sound, then opens the status-up dialog with the current deck as its only
	/// data item.
	/// </summary>
	public void OnInfoButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		UpStatusCheckDialogController dialogController = DialogManager.Show<UpStatusCheckDialogController>();
		dialogController.SetData(new object[]{userDeckData});
	}
	
	public void OnActiveBroochButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// The dialog receives the stored brooch id list and the deck, in that order.
		ActiveBroochDetailDialogController dialogController = DialogManager.Show<ActiveBroochDetailDialogController>();
		dialogController.SetData(new object[] {
			this.activeBroochIdList, this.userDeckData
		});
	}
}
