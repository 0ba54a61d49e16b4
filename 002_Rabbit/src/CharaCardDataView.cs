/*
 * Shows a character card made of a background, character art, a rarity frame and icon, a name
 * label, a secret marker and optional brooch icons. A card is filled either from master data
 * (InitMaster, PanoramaInit) or from a user's character (InitUser), and both paths share
 * SetBaseImages for the art and labels. Awake gathers the image components and the labels to hide
 * while loading, and OnEnable starts a coroutine that waits on those images, which relies on Awake
 * having run first. The hasBrooch flag, set while brooches are added, lets
 * ChangeActiveCardFrameDecorations restore the brooch area only on cards that have one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharaCardDataView : BaseDataView
{
	public GameImageView charaBackImageView;
	public GameImageView charaImageView;
	public GameImageView rarityFrameImageView;
	public GameImageView rarityIconImageView;
	public UISprite rarityIcon;
	public UILabel lblCharaName;
	public GameObject shadow;
	public GameObject secretObj;
	public GameObject broochObject;

	[SerializeField]
	private UIGrid broochGrid;

	/// <summary>
	/// Set by the brooch setters and read only by ChangeActiveCardFrameDecorations.
	/// </summary>
	private bool hasBrooch;

	/// <summary>
	/// Both arrays start empty and are filled in Awake; loadingHideObjs stays empty unless both
	/// rarityIcon and lblCharaName are assigned.
	/// </summary>
	private ImageComponent[] imageComponents = new ImageComponent[] { };
	private GameObject[] loadingHideObjs = new GameObject[] { };

	public override void Awake()
	{
		imageComponents = new ImageComponent[] { charaBackImageView, charaImageView, rarityFrameImageView, rarityIconImageView };

		if (rarityIcon != null && lblCharaName != null)
		{
			loadingHideObjs = new GameObject[] { rarityIcon.gameObject, lblCharaName.gameObject };
		}

		base.Awake();
	}

	public override void OnEnable()
	{
		StartCoroutine(ImageComponent.WaitForImageLoading(imageComponents, loadingHideObjs));
	}

	public virtual void InitMaster(ViewCharaData viewCharaData)
	{
		// Master cards always pass an arousal count of 0 to the frame loader.
		rarityFrameImageView.LoadCharaCardImage(viewCharaData.MCharaData.rareId, 0, viewCharaData.IsSecret);
		SetBaseImages(viewCharaData);

		// Brooch icons appear only when the master character lists gacha brooches.
		if (viewCharaData.MCharaData.additionalGachaBrooch.Count > 0)
		{
			SetMstBroochImages(viewCharaData.MCharaData);
		}
	}

	public void InitUser(UserCharaData userChara)
	{
		// The frame variant is 1 only when the arousal count has reached the style's maximum. For
		// example, a maximum of 3 with a count of 3 gives 1, and a count of 2 gives 0. Characters
		// above UR compare the UR arousal fields instead.
		int arousalCount = userChara.mstCharaStyle.maxArousalCount != userChara.arousalCount ? 0 : 1;

		if (userChara.mstChara.isRarityOverUR)
		{
			arousalCount = userChara.mstCharaStyle.maxUrArousalCount != userChara.arousalUrCount ? 0 : 1;
		}

		rarityFrameImageView.LoadCharaCardImage(userChara.mstChara.rareId, arousalCount, userChara.isSecret);

		SetBaseImages(new ViewCharaData(userChara.mstChara, userChara.isSecret));

		// Own characters read brooches from the cached user brooch tables. Otherwise the list
		// comes from the current CharaDetailPanelDisplayOption, and nothing is shown if no such
		// option is current.
		if (userChara.isOwnUserChara)
		{
			SetUserBroochImages(userChara, Cache.user.userCharaBrooch, Cache.user.userBrooch);
		}
		else
		{
			var panelOption = AppMgrs.page.GetCurrentPanelOption<CharaDetailPanelDisplayOption>();
			if (panelOption != null)
			{
				SetSupportBroochImages(panelOption.userBroochDataList);
			}
		}
	}


	private void SetBaseImages(ViewCharaData viewCharaData)
	{
		// Without the character image view nothing else is set, including the name, the rarity
		// icon and the secret marker.
		if (charaImageView == null)
		{
			return;
		}

		charaImageView.LoadCharaImage(viewCharaData.MCharaData.charaId, viewCharaData.IsSecret);

		// レア４までは背景がある。
		if (viewCharaData.MCharaData.rareId < 4)
		{
			charaBackImageView.LoadCharaCardImage(viewCharaData.MCharaData.rareId, viewCharaData.MCharaData.mainAttributeId, viewCharaData.IsSecret);
		}

		// The name is shown as the first name, a space, then the family name.
		UtilComponent.SetLabel(lblCharaName, string.Format("{0} {1}", viewCharaData.MCharaData.mstProfile.firstName, viewCharaData.MCharaData.mstProfile.familyName));
		// The sprite name pads both ids to two digits, so rareId 3 and mainAttributeId 1 give
		// chara_card_icon_03_01.
		UtilComponent.SetSprite(rarityIcon, string.Format("chara_card_icon_{0:D2}_{1:D2}", viewCharaData.MCharaData.rareId, viewCharaData.MCharaData.mainAttributeId));
		UtilComponent.SetActive(secretObj, viewCharaData.IsSecret);
	}

	private void SetUserBroochImages(UserCharaData userChara, IDictionary<string, UserCharaBroochData> userCharaBroochDic, IDictionary<string, UserBroochData> userBroochDic)
	{
		if (userChara == null || userCharaBroochDic == null || userBroochDic == null)
		{
			return;
		}

		UserCharaBroochData userCharaBroochData;
		// When no entry exists, userCharaBroochData stays null and no brooch area is shown.
		userCharaBroochDic.TryGetValue(userChara.charaUniqueId, out userCharaBroochData);

		if (userCharaBroochData != null)
		{
			broochObject.SafeActive(true);
			this.hasBrooch = true;

			// Each set brooch unique id is resolved in the user brooch table. Ids that are not
			// found are skipped, as is every id when the grid is missing. For each brooch found,
			// one BroochDataView prefab named after the brooch id is loaded under the grid.
			userCharaBroochData.SetBroochUniqueIds.ForEach(
				uniqueId =>
				{
					UserBroochData userBroochData;
					userBroochDic.TryGetValue(uniqueId, out userBroochData);

					if (userBroochData != null && broochGrid != null)
					{
						var broochId = userBroochData.BroochData.BroochId;
						var broochCardDataView = PrefabBehaviour.Load<BroochDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_BROOCH_DATA_VIEW, broochGrid.transform, broochId.ToString());

						broochCardDataView.SetBroochImage(broochId, userBroochData.BroochData.EquipLockStatus);
						broochCardDataView.ViewWillApper();
					}
				});
		}
	}

	public void SetSupportBroochImages(List<UserBroochData> broochApiDataList)
	{
		// A null or empty list, or a missing grid, leaves the brooch area and hasBrooch unchanged.
		if (broochApiDataList == null || broochApiDataList.Count == 0 || broochGrid == null)
		{
			return;
		}

		broochObject.SafeActive(true);
		this.hasBrooch = true;

		foreach (var item in broochApiDataList)
		{
			var broochId = item.BroochData.BroochId;
			var broochCardDataView = PrefabBehaviour.Load<BroochDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_BROOCH_DATA_VIEW, broochGrid.transform, broochId.ToString());

			broochCardDataView.SetBroochImage(broochId, item.BroochData.EquipLockStatus);
			broochCardDataView.ViewWillApper();
		}
	}

	private void SetMstBroochImages(MstCharaData mstCharaData)
	{
		if (mstCharaData == null || mstCharaData.additionalGachaBrooch.Count == 0 || broochGrid == null)
		{
			return;
		}

		broochObject.SafeActive(true);
		// キャラカードの詳細画面ではブローチを表示しないため、キャラ詳細画面以外ならば、ブローチをつけている扱いにする。
		this.hasBrooch = AppMgrs.page.CurrentPanelId != APP_DEFINE.PANEL_ID.GALLERY_CHARA_DETAIL;

		foreach (var item in mstCharaData.additionalGachaBrooch)
		{
			var broochCardDataView = PrefabBehaviour.Load<BroochDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_BROOCH_DATA_VIEW, broochGrid.transform, item.BroochId.ToString());

			broochCardDataView.SetBroochImage(item.BroochId, item.EquipLockStatus);
			broochCardDataView.ViewWillApper();
		}
	}

	public void PanoramaInit(ViewCharaData viewCharaData, float cellWidth)
	{
		InitMaster(viewCharaData);

		if (charaImageView == null)
		{
			return;
		}

		// Scales the whole card so the background texture width fits the cell. For example, a
		// cellWidth of 200 over a 400-pixel texture gives a scale of 0.5; z stays 1.
		var scale = cellWidth / charaBackImageView.GetComponent<UITexture>().width;

		transform.localScale = new Vector3(scale, scale, 1);
	}

	public void CharaTopPanoramaInit(ViewCharaData viewCharaData)
	{
		if (charaImageView == null)
		{
			return;
		}

		// キャラトップではレアリティは表示しない。
		UtilComponent.SetSprite(rarityIcon, string.Empty);
		// Lを表示する。
		charaImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L;
		// The image type set just above applies to this load, and it stays set for later loads on
		// this view.
		charaImageView.LoadCharaImage(viewCharaData.MCharaData.charaId, viewCharaData.IsSecret);

		UtilComponent.SetActive(secretObj, viewCharaData.IsSecret);

		// レア４までは背景がある。
		if (viewCharaData.MCharaData.rareId < 4)
		{
			charaBackImageView.LoadCharaCardImage(viewCharaData.MCharaData.rareId, viewCharaData.MCharaData.mainAttributeId, viewCharaData.IsSecret);
		}
	}

	/// <summary>
	/// キャラカードの枠等の装飾品を表示非表示をコントロールする。
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	public void ChangeActiveCardFrameDecorations(bool isActive)
	{
		lblCharaName.SafeActive(isActive);
		rarityIcon.SafeActive(isActive);
		rarityFrameImageView.SafeActive(isActive);
		// The brooch area comes back only if a brooch setter marked this card as having one.
		broochObject.SafeActive(isActive && hasBrooch);
	}

	public void ChangeCharaImageType(UserCharaData userCharaData, APP_DEFINE.FILE.IMAGE_TYPE imageType, APP_DEFINE.FILE.IMAGE_TYPE frameImageType)
	{
		charaImageView.imageType = imageType;
		charaImageView.LoadCharaImage(userCharaData.mstChara.charaId, userCharaData.isSecret);

		// Uses the same full-arousal rule as InitUser: 1 only at the maximum count, with UR fields
		// used for characters above UR.
		int arousalCount = userCharaData.mstCharaStyle.maxArousalCount != userCharaData.arousalCount ? 0 : 1;

		if (userCharaData.mstChara.isRarityOverUR)
		{
			arousalCount = userCharaData.mstCharaStyle.maxUrArousalCount != userCharaData.arousalUrCount ? 0 : 1;
		}

		rarityFrameImageView.imageType = frameImageType;
		rarityFrameImageView.LoadCharaCardImage(userCharaData.mstChara.rareId, arousalCount, userCharaData.isSecret);
		UtilComponent.SetActive(secretObj, userCharaData.isSecret);
	}

	public void ChangeCharaImageType(ViewCharaData viewCharaData, APP_DEFINE.FILE.IMAGE_TYPE imageType, APP_DEFINE.FILE.IMAGE_TYPE frameImageType)
	{
		charaImageView.imageType = imageType;
		charaImageView.LoadCharaImage(viewCharaData.MCharaData.charaId, viewCharaData.IsSecret);

		// Master-data cards always use frame variant 0.
		var arousalCount = 0;
		rarityFrameImageView.imageType = frameImageType;
		rarityFrameImageView.LoadCharaCardImage(viewCharaData.MCharaData.rareId, arousalCount, viewCharaData.IsSecret);
		UtilComponent.SetActive(secretObj, viewCharaData.IsSecret);
	}
}
