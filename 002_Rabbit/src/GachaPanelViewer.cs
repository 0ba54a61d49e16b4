/*
 * Plays the gacha reveal animation for the draw held by GachaPanelController and then moves to the
 * result scene. Init stores the controller, sets up the screens for the gacha type and group
 * status, records the highest rarity drawn and loads a team title image. Update reads taps to
 * start the animation or to set its skip flag, depending on the current Animator state. The
 * CheckRarity methods each compare the best rarity with one stage, either setting the break flag
 * or playing a stronger sound. CheckRarityInCameraMove lights the rarity markers and turns on the
 * page transition a second later. NextResultPanel copies the controller's results into a
 * GachaResultDisplayOption for the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GachaPanelViewer : ContentsBehaviour
{

	public Animator anim;
	public GameObject objRightScreen;
	public GameObject objLeftScreen;

	public List<GameObject> lightRarityN;
	public List<GameObject> lightRarityR;
	public List<GameObject> lightRaritySR;
	public List<GameObject> lightRaritySSR;

	public UISprite spMainScreen;
	public GameImageView mainScreenGroupTitleImage;
	public UISprite spRightScreen;
	public GameImageView rightScreenGroupTitleImage;
	public UISprite spLeftScreen;
	public GameImageView leftScreenGroupTitleImage;
	public GameImageView teamTitleImage;

	private int showTeamId = 99;

	private GachaPanelController gachaPanelController;
	private bool startFlg = false;
	/// <summary>
	/// Highest rareId among the drawn characters; set in Init and read by every rarity check.
	/// </summary>
	private int maxRareId;

	private string animBoolParamBreak = "break";

	private string jrScreenSpriteName = "contest_screen_jr";
	private string rareScreenSpriteName = "contest_screen_rare";
	
	// ==================================================================
	// PUBLIC

	#region UNITY EVENT

	public void Update()
	{
		// Before the start tap, taps matter only in waitAction (start) and showup (skip); after
		// it, only the two rarity states accept a skip.
		if (!startFlg)
		{
			AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
			if (Input.GetButtonDown("Fire1"))
			{
				// Compares the full-path hash of layer 0's current state with the hash of the
				// named state.
				if (info.fullPathHash == Animator.StringToHash("Base Layer.waitAction"))
				{
					AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
					anim.SetBool("start", true);
					anim.SetBool("skip", false);
					// Setting startFlg switches later taps to the post-start branch, so the start
					// tap takes effect only once per Init.
					startFlg = true;
				}
				if (info.fullPathHash == Animator.StringToHash("Base Layer.showup"))
				{
					anim.SetBool("skip", true);
				}
			}
		}
		else
		{
			AnimatorStateInfo info = anim.GetCurrentAnimatorStateInfo(0);
			if (Input.GetButtonDown("Fire1"))
			{
				if (info.fullPathHash == Animator.StringToHash("Base Layer.raritySwitch") ||
					info.fullPathHash == Animator.StringToHash("Base Layer.rarityShow"))
				{
					anim.SetBool("skip", true);
				}
			}
		}		
	}

	#endregion

	// ==================================================================
	// PUBLIC

	public void Init(GachaPanelController gachaPanelController)
	{

		this.gachaPanelController = gachaPanelController;
		startFlg = false;

		SetGachaType();

		// LINQ Max on an int selector throws on an empty list, so Init needs at least one drawn
		// character.
		maxRareId = this.gachaPanelController.getUserCharaDataList.Max(
			delegate(UserCharaData e) {
				return e.mstCharaRare.rareId;
		});

		int showTeamId = GetShowTeamId();
		// A team id of 0 means no team title image is loaded.
		if (showTeamId != 0)
		{
			teamTitleImage.LoadGachaImage(showTeamId);
			
		}

	}

	private void SetGachaType()
	{
		GachaData gachaData = gachaPanelController.gachaDirectionDisplayOption.selectGachaData;
		// Free gachas hide the left and right screens.
		bool isFreeGacha = (gachaData.baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE);

		// The side screens are only toggled when both are assigned in the prefab.
		if (objRightScreen != null && objLeftScreen != null)
		{
			UtilComponent.SetActive(objRightScreen, !isFreeGacha);
			UtilComponent.SetActive(objLeftScreen, !isFreeGacha);
		}

		MstGachaGroupData mstGachaGroupData = Cache.mst.gachaGroup[gachaData.baseGachaData.gachaGroupId];
	
		// Statuses other than FRIEND, RARE and EVENT leave the screens as the prefab defines them.
		switch (mstGachaGroupData.status)
		{
				//友情ポイントガチャ
			case APP_DEFINE.GACHA.GACHA_STATUS.FRIEND:
				UtilComponent.SetActive(spMainScreen, true);

				UtilComponent.SetSprite(spMainScreen, jrScreenSpriteName);
				UtilComponent.SetSprite(spLeftScreen, jrScreenSpriteName);
				UtilComponent.SetSprite(spRightScreen, jrScreenSpriteName);
				break;
				//レアポイントガチャ	
			case APP_DEFINE.GACHA.GACHA_STATUS.RARE:
				UtilComponent.SetActive(spMainScreen.gameObject, true);

				UtilComponent.SetSprite(spMainScreen, rareScreenSpriteName);
				UtilComponent.SetSprite(spLeftScreen, rareScreenSpriteName);
				UtilComponent.SetSprite(spRightScreen, rareScreenSpriteName);
				break;
				//イベントガチャ
			case APP_DEFINE.GACHA.GACHA_STATUS.EVENT:	
				UtilComponent.SetActive(mainScreenGroupTitleImage, true);
				UtilComponent.SetActive(rightScreenGroupTitleImage, true);
				UtilComponent.SetActive(leftScreenGroupTitleImage, true);

				mainScreenGroupTitleImage.LoadGachaImage(mstGachaGroupData.gachaGroupId);
				rightScreenGroupTitleImage.LoadGachaImage(mstGachaGroupData.gachaGroupId);
				leftScreenGroupTitleImage.LoadGachaImage(mstGachaGroupData.gachaGroupId);

				break;
		}
	}

	private int GetShowTeamId()
	{
		List<UserCharaData> userCharaDataList;
		// For a UR draw, characters with the VOICE animation type are preferred if any exist.
		// Otherwise the characters at the top rarity are used. For example, UR characters in teams
		// 3 and 5 where only team 5's has VOICE give 5.
		if (maxRareId == (int)APP_DEFINE.CARD.RARE.UR)
		{
			if (gachaPanelController.getUserCharaDataList.Any(
				delegate(UserCharaData e) {return e.mstCharaStyle.AnimationType == (int)APP_DEFINE.CARD.ANIMATION_TYPE.VOICE;}))
			{
				userCharaDataList = gachaPanelController.getUserCharaDataList.Where(
				delegate(UserCharaData e) {return e.mstCharaStyle.AnimationType == (int)APP_DEFINE.CARD.ANIMATION_TYPE.VOICE;}
				).ToList();
			}
			else
			{
				userCharaDataList = gachaPanelController.getUserCharaDataList.Where(
				delegate(UserCharaData e) {return e.mstCharaRare.rareId == maxRareId;}
				).ToList();
			}
		}
		else
		{
			userCharaDataList = gachaPanelController.getUserCharaDataList.Where(
				delegate(UserCharaData e) {return e.mstCharaRare.rareId == maxRareId;}
			).ToList();
		}

		// Returns the smallest teamId among the chosen characters; the list is never empty because
		// maxRareId comes from one of them.
		return userCharaDataList.Min(
				delegate(UserCharaData e) {return e.mstChara.teamId;}
			);
	}

	public void CheckRarityN()
	{
		// Sets break when the draw tops out at this stage; otherwise it plays the next level's
		// sound so the animation can go on.
		if (maxRareId == (int)APP_DEFINE.CARD.RARE.N)
			anim.SetBool(animBoolParamBreak, true);
		else
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.GACHA_RARITY_LEVEL2, null);
	}

	public void CheckRarityR()
	{
		if (maxRareId == (int)APP_DEFINE.CARD.RARE.R)
			anim.SetBool(animBoolParamBreak, true);
		else
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.GACHA_RARITY_LEVEL3, null);
	}

	public void CheckRaritySR()
	{
		if (maxRareId == (int)APP_DEFINE.CARD.RARE.SR)
			anim.SetBool(animBoolParamBreak, true);
		else
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.GACHA_RARITY_LEVEL4, null);
	}

	public void CheckRaritySSR()
	{
		// There is no sound branch here, so a draw above SSR passes this stage silently.
		if (maxRareId == (int)APP_DEFINE.CARD.RARE.SSR)
			anim.SetBool(animBoolParamBreak, true);
	}

	public void SetRarityUR()
	{
		// Sets break unconditionally when called.
		anim.SetBool(animBoolParamBreak, true);
	}

	public void CheckRarityInCameraMove()
	{
		//出現した位置を表示する
		List<GameObject> usedObjList = lightRarityN;
		// Marker lights add up by rarity: N lights always, R adds R lights, and SR adds R and SR
		// lights. SSR adds R, SR and SSR lights.
		switch ((APP_DEFINE.CARD.RARE)maxRareId)
		{
			case APP_DEFINE.CARD.RARE.R: usedObjList.AddRange(lightRarityR); break;
			case APP_DEFINE.CARD.RARE.SR: usedObjList.AddRange(lightRarityR); usedObjList.AddRange(lightRaritySR); break;
			case APP_DEFINE.CARD.RARE.SSR: usedObjList.AddRange(lightRarityR); usedObjList.AddRange(lightRaritySR); usedObjList.AddRange(lightRaritySSR); break;
		}

		foreach(GameObject go in usedObjList)
		{
			UtilComponent.SetActive(go, true);
		}

		// The page transition is activated one second after the lights come on.
		CallbackWaitForSeconds(ActivePageTransition, 1.0f);
	}

	private void ActivePageTransition()
	{
		GachaPageController gachaPage = AppMgrs.page.CurrentPageInfo.Page as GachaPageController;
		UtilComponent.SetActive(gachaPage.pageTransition.gameObject, true);
	}

	public void NextResultPanel()
	{
		GachaPageController gachaPage = AppMgrs.page.CurrentPageInfo.Page as GachaPageController;
		// Closes the page transition before handing off to the next scene.
		gachaPage.pageTransition.Close(null);

		GachaResultDisplayOption option = new GachaResultDisplayOption();
		// ToArray copies the draw list into an array for the result option.
		option.getUserCharaDataList = gachaPanelController.getUserCharaDataList.ToArray();
		option.getSP = gachaPanelController.getSP;
		option.currentSP = gachaPanelController.currentSP;
		option.additionalItemList = gachaPanelController.GetAdditionalItemList;
		// Passes the gacha data from the server response, not the data the draw was started with.
		option.selectGachaData = gachaPanelController.updateGachaData;
		option.isMultiple = gachaPanelController.gachaDirectionDisplayOption.isMultiple;
		option.gachaPanelId = gachaPanelController.gachaDirectionDisplayOption.gachaPanelId;

		AppMgrs.scene.Next(option, false);
	}

	public void GachaPlaySE(APP_DEFINE.SE_ID seId)
	{
		AppMgrs.audio.PlaySe(seId, null);
	}

}
