/*
 * Shows one manager-career milestone and its reward. SetData reads the career count and the reward
 * item by position. ViewActionPrep then fills the front and back titles, the count and the item
 * view before the base preparation, so SetData must run first.
 */
using System;
using UnityEngine;

/// <summary>
/// マネージャーキャリア一定以上で配布されたログインボーナスを思い出すダイアログ
/// </summary>
public class ManagerCareerLoginBonusDialogController : BaseDialogController
{
	public override string Path { get { return "Prefabs/Dialog/ManagerCareerLoginBonusDialog"; } }

	/// <summary>
	/// こちら側の情報
	/// </summary>
	[SerializeField]
	private UILabel frontTitleLabel = null;

	/// <summary>
	/// 裏側の情報
	/// </summary>
	[SerializeField]
	private UILabel backTitleLabel = null;

	/// <summary>
	/// キャリア人数
	/// </summary>
	[SerializeField]
	private UILabel countLabel = null;

	/// <summary>
	/// 獲得報酬
	/// </summary>
	[SerializeField]
	private ItemInfoDataView itemInfo = null;

	//-------------------------------------------------
	// Data

	private int careerCount;
	private ItemApiData getItemData;

	public override DialogController SetData(params object[] args) {
		careerCount = this.GetArgs<int>(0, args);
		getItemData = this.GetArgs<ItemApiData>(1, args);

		return this;
	}

	//-------------------------------------------------
	// Action

	/// <summary>
	/// 準備.
	/// </summary>
	protected override void ViewActionPrep() {
		frontTitleLabel.SetLabel(MST_MESSAGE.PROFILE.MANAGER_CAREER);
		backTitleLabel.SetLabel(MST_MESSAGE.CYCLE_LOGIN_BONUS.MANAGER_CAREER_TITLE);

		// The count gets thousands separators, e.g. 12345 is shown as "12,345", and 0 is shown as
		// "0".
		countLabel.SetLabel(String.Format("{0:#,0}", careerCount));

		// A null reward leaves the item view as set in the prefab.
		if(getItemData != null) {
			itemInfo.SetItemLabel(getItemData);
		}

		base.ViewActionPrep();
	}
}
