/*
 * Shows a character card offered for a catalog item, the catalog item that gets used, and how many
 * of it the player holds. SetData stores the catalog master row and the held count.
 * ViewActionPrep, which runs later, reads both to fill the card view and labels, then calls
 * ViewPreped.
 */
using UnityEngine;

public class MultiCatalogItemSelectDialogController : BaseDialogController
{
	[SerializeField]
	[DisplayName("キャラカード")]
	private CharaCardDataView cardView;

	[SerializeField]
	[DisplayName("カード名")]
	private UILabel nameLabel;

	[SerializeField]
	[DisplayName("獲得時の注意文言")]
	private UILabel noticeLabel;

	[SerializeField]
	[DisplayName("消費カタログアイコン")]
	private ItemInfoDataView itemInfoVIew;

	[SerializeField]
	[DisplayName("消費カタログ名")]
	private UILabel catalogNameLabel;

	[SerializeField]
	[DisplayName("カタログ所持数")]
	private UILabel catalogCountLabel;

	private MstMultiCatalogCharaData catalogData;

	private int catalogCount;

	public override string Path
	{
		get
		{
			return "Prefabs/Dialog/MultiCatalog/MultiCatalogItemSelectDialog";
		}
	}

	public override DialogController SetData(params object[] args)
	{
		// GetArgs reads by index: 0 is the catalog row and 1 the held count.
		this.catalogData = this.GetArgs<MstMultiCatalogCharaData>(0, args);
		this.catalogCount = this.GetArgs<int>(1, args);
		return this;
	}

	protected override void ViewActionPrep()
	{
		// Looks up the character master by the row's CharaId, so that ID must exist in
		// Cache.mst.chara.
		this.cardView.InitMaster(new ViewCharaData(Cache.mst.chara[this.catalogData.CharaId], this.catalogData.IsSecret));
		// A non-empty catalog Name overrides the character master name.
		UtilComponent.SetLabel(this.nameLabel, (!string.IsNullOrEmpty(this.catalogData.Name)) ? this.catalogData.Name : Cache.mst.chara[this.catalogData.CharaId].name);
		// Picks the SET text when the entry has additional items and MEMBER otherwise, then
		// inserts it into the select notice format.
		string noticeFormat = (this.catalogData.AdditionalItem.Count > 0) ? MST_MESSAGE.MULTI_CATALOG.SET : MST_MESSAGE.MULTI_CATALOG.MEMBER;
		UtilComponent.SetLabel(this.noticeLabel, string.Format(MST_MESSAGE.MULTI_CATALOG.SELECT_NOTICE, noticeFormat));
		this.itemInfoVIew.SetItemLabel(APP_DEFINE.DROP_TYPE.ITEM, this.catalogData.ItemId, this.catalogCount, 0);
		UtilComponent.SetLabel(this.catalogNameLabel, Cache.mst.item[this.catalogData.ItemId].name);
		// The format receives the held count and one less, for example 3 and 2.
		UtilComponent.SetLabel(this.catalogCountLabel, string.Format(MST_MESSAGE.MULTI_CATALOG.COUNT_FORMAT, this.catalogCount, this.catalogCount - 1));
		this.ViewPreped();
	}
}
