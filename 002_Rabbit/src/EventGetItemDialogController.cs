/*
 * Shows the items gained at the end of an event stage. SetData reads the gained and added item
 * counts and the cost ratio, picks up the event skill rate, and lets the base class take the event
 * id. ViewActionWillApper loads event-specific images, creates one goods view per gained item and
 * shows a boost icon when the ratio exceeds 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Constant = APP_DEFINE;


/// <summary>
/// イベント ステージ終了時に 入手し所持アイテム情報 を見せるためのダイアログ.
/// </summary>
public class EventGetItemDialogController : EventDialogController 
{
	public UIGrid goodsParent;
	public GameImageView modalBackImage;
	public GameImageView modalButtonImage;
	public GameObject objBaseGoods;
	public GameObject boostIcon;
	public UILabel boostRatioLabel;

	[SerializeField]
	[Header("アイテム獲得文言")]
	private UILabel lblGetItemText;

	// プロパティ.
	protected IDictionary<int, int> goodsList = new Dictionary<int, int>();	// item_id
	/// <summary>
	/// Extra amounts keyed by item id; an item missing here is shown with an added amount of 0.
	/// </summary>
	protected IDictionary<int, int> addGoodsList = new Dictionary<int, int>();	// item_id

	// スキルレベル > スキル効果量
	protected int ptRateEventSkill;

	protected bool isUsedEventSkill { get { return ptRateEventSkill > 0; } }

	private int costRatio;

	/// <summary>
	/// リソース名を返します.
	/// </summary>
	public override string PrefabName {
		get 
		{
			return "EventGetItemDialog";
		}
	}

	/// <summary>
	/// アイテム一覧 をセットアップします.
	/// </summary>
	public override DialogController SetData(params object[] args) 
	{
		// Arguments 1 to 3 are read here; argument 0 is the event id and is stored by base.SetData
		// at the end.
		this.goodsList = this.GetArgs<IDictionary<int, int>>(1, args);
		this.addGoodsList = this.GetArgs<IDictionary<int, int>>(2, args);
		this.costRatio = this.GetArgs<int>(3, args);

		// スキル効果対象か?
		if (MusicInterface.Instance.eventSkillEffectValues.Count > 0)
		{
			// Either skill type sets ptRateEventSkill, so if both are present the one reached
			// later in the enumeration overwrites the other. Other skill types leave the rate as
			// it is.
			foreach (var i in MusicInterface.Instance.eventSkillEffectValues)
			{
				switch (i.Key)
				{
					// かけ算計算でさらにボーナスを取るスキル

					// 獲得アイテム数アップ
					case Constant.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP:
						ptRateEventSkill = MusicInterface.Instance.eventSkillEffectValues[Constant.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP];
						break;

					//交換アイテム獲得数
					case Constant.EVENT.EVENT_SKILL_TYPE.GET_EXCHANGE_ITEM_UP:
						ptRateEventSkill = MusicInterface.Instance.eventSkillEffectValues[Constant.EVENT.EVENT_SKILL_TYPE.GET_EXCHANGE_ITEM_UP];
						break;
				}
			}
		}

		return base.SetData(args);
	}

	/// <summary>
	/// 画面を準備します.
	/// </summary>
	protected override void ViewActionPrep()
	{
		lblGetItemText.SetLabel (MST_MESSAGE.EVENT.EVENT_ITEM_GET);
		base.ViewActionPrep ();
	}

	/// <summary>
	/// アイテムデータを編集して表示します.
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// 背景画像
		if (modalBackImage != null) {
			// Image paths are format strings filled with eventId, so each event loads its own
			// background and button images.
			modalBackImage.LoadImageName ( string.Format ( Constant.FILE.EVENT.IMAGE_PATHS[Constant.FILE.EVENT.IMAGE_TYPE.RESULT_GET_ITEM_MODAL_BG], eventId ), false );
		}
		if (modalButtonImage != null) {
			modalButtonImage.LoadImageName ( string.Format ( Constant.FILE.EVENT.IMAGE_PATHS[Constant.FILE.EVENT.IMAGE_TYPE.NORMAL_BUTTON_BG], eventId ), false );
		}

		foreach (var goods in this.goodsList) 
		{
			// Each copy of the template is named after its item id.
			var prefab = UtilComponent.CopyGameObject ( objBaseGoods, goodsParent.transform, true, goods.Key.ToString () );
			var dataView = prefab.GetComponent<EventResultGoodsDataView>();
			// The rate passed is the general skill rate plus any skill value aimed at this item,
			// so 20 + 10 = 30, or 20 alone when no skill targets it.
			dataView.SetGoodsInfo ( goods.Key, goods.Value, this.addGoodsList.ContainsKey ( goods.Key ) ? this.addGoodsList[goods.Key] : 0, (ptRateEventSkill + (MusicInterface.Instance.targetEventItemSkillValues.ContainsKey(goods.Key)? MusicInterface.Instance.targetEventItemSkillValues[goods.Key]: 0 )));
			dataView.ViewWillApper ();
		}
		// Reposition lays out the grid once, after every goods view has been added.
		goodsParent.Reposition ();

		// ブースト倍率の表示
		if (this.costRatio > 1)
		{
			// A ratio of 2 or more shows the icon with the ratio in the label; 1 or less hides it.
			UtilComponent.SetActive(this.boostIcon, true);
			UtilComponent.SetLabel(this.boostRatioLabel, string.Format(MST_MESSAGE.LIVE.LIVE_RATIO, this.costRatio));
		}
		else
		{
			UtilComponent.SetActive(this.boostIcon, false);
		}

		base.ViewActionWillApper ();
	}

}
