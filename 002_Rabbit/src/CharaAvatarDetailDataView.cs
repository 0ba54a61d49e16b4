/*
 * Fills an avatar detail screen from master data: the avatar's name and description, its skill
 * name, a grid of attribute rows and an idol display driven by an IdolPresenter. Init has to run
 * before OnBackStage, because the back-stage navigation uses the avatar item id that Init stores.
 */
using Rabbit.Helper.Chara;
using Rabbit.Model.Chara;
using Rabbit.Presenter.Chara;
using UnityEngine;

/// <summary>
/// キャラアバター説明画面のデータView
/// </summary>
public class CharaAvatarDetailDataView : BaseDataView
{
	[SerializeField]
	private UILabel lblAvatarName;

	[SerializeField]
	private UILabel lblSkillName;

	[SerializeField]
	private UILabel lblSkillTitle;

	[SerializeField]
	private UILabel lblAvatarDscription;

	[SerializeField]
	private UIGrid gridAttribute;

	[SerializeField]
	private GameObject idolObject;

	[SerializeField]
	private UILabel lblGoBackStage;

	[SerializeField]
	private GameObject backStageButton;

	private IdolPresenter idolPresenter;
	/// <summary>
	/// Stored by Init so that OnBackStage opens the costume panel for the same avatar.
	/// </summary>
	private int avatarItemId;
	private IdolModel idolmodel;
	/// <summary>
	/// One generator is kept for the life of the view and is handed to the presenter on every Init
	/// call.
	/// </summary>
	private readonly SkeletonDataAssetGenerator skeletonDataAssetGenerator = new SkeletonDataAssetGenerator();

	public void Init(int avatarItemId, Rabbit.Hall.SpineResource spineResource, bool isHideBackStageButton = false)
	{
		this.avatarItemId = avatarItemId;

		var avatarMstData = Cache.mst.AvatarItem[avatarItemId];
		UtilComponent.SetLabel(lblAvatarName, string.Format(MST_MESSAGE.CHARA.AVATAR_NAME, avatarMstData.Name));
		UtilComponent.SetLabel(lblAvatarDscription, avatarMstData.Description);

		// The skill table is scanned linearly and the first entry whose AvatarItemID matches is
		// used; any later matches are ignored.
		MstAvatarSkill skillMstData = null;
		foreach (var item in Cache.mst.AvatarSkill)
		{
			if (item.Value.AvatarItemID == this.avatarItemId)
			{
				skillMstData = item.Value;
				break;
			}
		}

		UtilComponent.SetLabel(lblSkillName, skillMstData.Name);
		UtilComponent.SetLabel(lblSkillTitle, MST_MESSAGE.CHARA.AVATAR_SKILL);
		UtilComponent.SetLabel(lblGoBackStage, MST_MESSAGE.CHARA.BACK_STAGE_BUTTON);

		var trans = gridAttribute.transform;
		// Existing child rows are reused by index and new rows are loaded only past the current
		// child count. Extra children from a previous Init with more attributes are deactivated.
		for (int i = 0; i < avatarMstData.AttributeList.Count; i++)
		{
			AttributeView attributeView;
			// まだ何も生成されていないなら読み込みを行う。
			if (trans.childCount == 0)
			{
				attributeView = PrefabBehaviour.Load<AttributeView>(PREFAB_PATH.PARTS.CHARA.AVATAR_ATTRIBUTE_VIEW, trans);
			}
			else if (i >= trans.childCount || trans.GetChild(i).gameObject == null)
			{
				attributeView = PrefabBehaviour.Load<AttributeView>(PREFAB_PATH.PARTS.CHARA.AVATAR_ATTRIBUTE_VIEW, trans);
			}
			else
			{
				attributeView = trans.GetChild(i).GetComponent<AttributeView>();
				UtilComponent.SetActive(attributeView.gameObject, true);
			}

			// Each attribute id in the avatar's list is looked up in the attribute master table,
			// and that row is filled before it is shown.
			attributeView.Init(Cache.mst.AvatarAttribute[avatarMstData.AttributeList[i]]);
			attributeView.ViewWillApper();
		}

		for (int i = avatarMstData.AttributeList.Count; i < trans.childCount; i++)
		{
			UtilComponent.SetActive(trans.GetChild(i).gameObject, false);
		}

		// Called after rows were loaded, reused or hidden, so the grid recomputes its layout for
		// the current set of rows.
		gridAttribute.Reposition();

		// A new model is built on every Init and replaces the one from any earlier call, and the
		// presenter on idolObject is initialized again with it.
		idolmodel = new IdolModel(avatarItemId, spineResource);
		idolPresenter = idolObject.GetComponent<IdolPresenter>();
		idolPresenter.Init(this.idolmodel, skeletonDataAssetGenerator);
		// The back-stage button is shown by default; callers pass true to hide it.
		UtilComponent.SetActive(backStageButton, !isHideBackStageButton);
	}

	public void OnBackStage()
	{
		var nextPanelOption = new HallCostumePanelOption(avatarItemId);
		var pageOption = new HallPageOption(nextPanelOption);
		AppMgrs.scene.Next(pageOption, nextPanelOption);
	}

	public void ToggleIdol(bool isActive)
	{
		UtilComponent.SetActive(idolObject, isActive);
	}
}
