/*
 * Shows one event item on the live result: its image and owned count. An added amount, a skill
 * icon and a skill percentage appear only when a positive skill value is passed.
 */
using UnityEngine;

/// <summary>
/// イベントリザルトのアイテム表示用DataView
/// </summary>
public class EventResultGoodsDataView : BaseDataView
{
	/// <summary> アイテム画像 </summary>
	[SerializeField] private GameImageView imageView;
	/// <summary> アイテム数表示 </summary>
	[SerializeField] private UILabel lblQuantity;
	/// <summary> 外部要因による加算表示</summary>
	[SerializeField] private UILabel lblAddNum;

	/// <summary> スキル効果表示 </summary>
	[SerializeField] private UILabel lblSkillValue;
	/// <summary> スキルアイコン </summary>
	[SerializeField] private GameImageView imageViewEventSkillIcon;

	/// <summary>アイテム表示のフォーマット</summary>
	private readonly string quantityFormat = "x {0}";
	/// <summary>アイテムの外部加算ポイント表示のフォーマット</summary>
	private readonly string addNumFormat = "(+{0})";
	/// <summary>スキルの倍率表記フォーマット</summary>
	private readonly string skillValueFormat = "{0}%UP";

	/// <summary>
	/// アイテム情報更新
	/// </summary>
	/// <param name="itemId">アイテムID</param>
	/// <param name="num">アイテム所持数</param>
	/// <param name="addNum">外部加算が行われた値</param>
	/// <param name="skillValue">スキルの効果</param>
	public void SetGoodsInfo(int itemId, int num, int addNum = 0, int skillValue = 0)
	{
		// A zero or negative skillValue also hides the added-amount label, so addNum appears only
		// with a skill. Example: num 12, addNum 3 and skillValue 20 give "x 12", "(+3)" and
		// "20%UP".
		var hasSkill = 0 < skillValue;

		// スキルかどうか
		UtilComponent.SetActive(this.lblAddNum, hasSkill);
		UtilComponent.SetActive(this.lblSkillValue, hasSkill);
		UtilComponent.SetActive(this.imageViewEventSkillIcon, hasSkill);

		// スキルなら、スキルの数値を表示する
		if (hasSkill)
		{
			this.imageViewEventSkillIcon.imageType = APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON;
			this.imageViewEventSkillIcon.LoadImageTypeImage();
			UtilComponent.SetLabel(this.lblAddNum, string.Format(this.addNumFormat, addNum));
			UtilComponent.SetLabel(this.lblSkillValue, string.Format(this.skillValueFormat, skillValue));
		}

		// アイテム表示
		var data = Cache.mst.eventItem[itemId];
		// The item image comes from the event item master entry for itemId, whether or not the
		// skill branch ran.
		this.imageView.LoadImageName(data.imageUrl);
		UtilComponent.SetLabel(this.lblQuantity, string.Format(this.quantityFormat, num));
	}
}
