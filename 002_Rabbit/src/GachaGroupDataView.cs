using System;
using UnityEngine;

/// <summary>
/// ガチャグループデータビュー（旧ガチャトップ）: one page of the gacha top carousel, showing the
/// group's image and a button per gacha of the group. index is the page's key in the top panel;
/// cardIndex the pick-up character shown for the detail button.
/// </summary>
public class GachaGroupDataView : BaseDataView
{
	public GameImageView groupImage;			// グループ画像
	public UIGrid gridGachaButton;				// ガチャボタンの親
	public ButtonComponent pickUpCallBack;		// ピックアップキャラ詳細ボタン
	public Animator animator;					// 表示中のアニメーション

	public int index;

	public int cardIndex { get; private set; }

	public MstGachaGroupData gachaGroupData { get; private set; }

	/// <summary>
	/// 排出確率ボタンを出すか: groups whose master lists probabilities.
	/// </summary>
	public bool isShowProbTable
	{
		get { return gachaGroupData != null && gachaGroupData.DiplayProbability != null && gachaGroupData.DiplayProbability.Length > 0; }
	}

	/// <summary>
	/// The gachas of one group (the group is taken from the first). A button press hands its gacha
	/// to selectAction as a single draw (0).
	/// </summary>
	public void InitGachaList(GachaData[] gachaList, Action<GachaData, int> selectAction)
	{
		if (gachaList == null || gachaList.Length == 0) return;
		gachaGroupData = gachaList[0].mGachaGroup;
		cardIndex = 0;

		if (groupImage != null && gachaGroupData != null)
		{
			groupImage.LoadImage(gachaGroupData.gachaGroupId);
		}

		UtilComponent.DestroyChildren(gridGachaButton.gameObject);
		foreach (GachaData gacha in gachaList)
		{
			GachaData target = gacha;
			var button = PrefabBehaviour.Load<GachaBtnDataView>(PREFAB_PATH.PARTS.GACHA.GACHA_BUTTON, gridGachaButton.transform);
			button.InitGachaData(target, gachaGroupData.status);
			button.InitBtn(button.buttonComponent, _ => selectAction(target, 0));
			button.ViewWillApper();
		}
		gridGachaButton.Reposition();
	}

	/// <summary>
	/// Pages not centred in the carousel hold their animation.
	/// </summary>
	public void StopAnimation(bool isStop)
	{
		if (animator != null)
		{
			animator.speed = isStop ? 0f : 1f;
		}
	}
}
