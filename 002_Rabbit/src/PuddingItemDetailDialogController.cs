/*
 * Shows one pudding item's name, description and icon. SetData stores the master row, and
 * ViewActionWillApper fills the labels and item view from it before the base appear step.
 */
using UnityEngine;

public class PuddingItemDetailDialogController : BaseDialogController
{
	[SerializeField]
	private UILabel lblItemName = null;

	[SerializeField]
	private UILabel lblItemComment = null;

	[SerializeField]
	private PuddingItemDataView _puddingItemDataView = null;

	MstPuddingItemData mstItemData;

	public override string Path { get { return "Prefabs/Dialog/PuddingItemDetailDialog"; } }

	public override DialogController SetData(params object[] args)
	{
		mstItemData = this.GetArgs<MstPuddingItemData>(0, args);
		
		return this;
	}

	protected override void ViewActionWillApper()
	{
		UtilComponent.SetLabel(lblItemName, mstItemData.Name);
		UtilComponent.SetLabel(lblItemComment, mstItemData.Description);

		// The item view is given a count of 0 here.
		_puddingItemDataView.Init(mstItemData, 0);
		base.ViewActionWillApper();
	}
}
