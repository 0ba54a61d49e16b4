/*
 * Shows the goods gained in a bingo result, one copied EventResultGoodsDataView per goods id and
 * amount, along with event images and a line for the event skill bonus. When built with a goods
 * list, the display option takes the GET_ITEM_COUNT_UP value from MusicInterface's event skill
 * effects, if present, as the bonus rate. The controller copies event id, goods and rate from
 * prefabDispOpt in ViewActionPrep and builds the view in ViewActionWillApper, so prep must run
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventBingoResultModalDisplayOption : ModalDisplayOption {
	public int eventId;
	public bool isUsedEventSkill {
		get {
			// Any positive rate counts as a skill in use; 0, the value when the skill entry is
			// absent, hides the bonus line.
			return ptRateEventSkill > 0;
		}
	}
	public int ptRateEventSkill { get; protected set; }
	public IDictionary<int, int> goodsList = new Dictionary<int, int>();

	/// <summary>
	/// This form sets no prefab path and leaves the goods list empty and the rate at 0.
	/// </summary>
	public EventBingoResultModalDisplayOption() : base(string.Empty) {
	}

	public EventBingoResultModalDisplayOption(IDictionary<int, int> goodsList) : base(PREFAB_PATH.MODAL.EVENT_BINGO_RESULT_MODAL) {
		this.goodsList = goodsList;
		if(MusicInterface.Instance.eventSkillEffectValues.ContainsKey(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP)) {
			ptRateEventSkill = MusicInterface.Instance.eventSkillEffectValues[APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP];
		}
	}
}

public class EventBingoResultModal : ModalController {
	public UIGrid goodsParent;
	public GameImageView modalBackImage;
	public GameImageView modalButtonImage;
	public GameObject objGetPtByEventSkillRoot;
	public UILabel lblGetPtByEventSkill;
	public GameObject objBaseGoods;

	protected int eventId;
	public EventBingoResultModalDisplayOption dispOpt {
		get {
			return prefabDispOpt as EventBingoResultModalDisplayOption;
		}
	}
	protected bool isUsedEventSkill {
		get {
			return ptRateEventSkill > 0;
		}
	}
	protected int ptRateEventSkill;
	public string strFormatGetPtByEventSkill = "特効効果で獲得量{0}%アップ！";
	protected IDictionary<int, int> goodsList = new Dictionary<int, int>();

	protected override void ViewActionPrep() {
		// The option is read through prefabDispOpt, not modalDispOpt. Neither constructor sets
		// eventId, so it holds whatever was assigned to the field afterwards, or 0.
		eventId = dispOpt.eventId;
		goodsList = dispOpt.goodsList;
		ptRateEventSkill = dispOpt.ptRateEventSkill;
		ViewPreped();
	}

	protected override void ViewActionWillApper() {
		if(modalBackImage != null) {
			modalBackImage.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_GET_ITEM_MODAL_BG], eventId), false);
		}

		if(modalButtonImage != null) {
			modalButtonImage.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.NORMAL_BUTTON_BG], eventId), false);
		}
		
		foreach(var data in goodsList) {
			// Each copy is named after its goods id.
			GameObject copy = UtilComponent.CopyGameObject(objBaseGoods, goodsParent.transform, true, data.Key.ToString());
			EventResultGoodsDataView dv = copy.GetComponent<EventResultGoodsDataView>();
			dv.SetGoodsInfo(data.Key, data.Value);
			dv.ViewWillApper(null);
		}
		goodsParent.Reposition();

		UtilComponent.SetActive(objGetPtByEventSkillRoot, isUsedEventSkill);
		// The label is filled even when its root is hidden; a rate of 15 gives the format text
		// with 15 in place of the placeholder.
		UtilComponent.SetLabel(lblGetPtByEventSkill, string.Format(strFormatGetPtByEventSkill, ptRateEventSkill));

		base.ViewActionWillApper();
	}
}
