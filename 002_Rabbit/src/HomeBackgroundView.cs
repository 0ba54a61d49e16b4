/*
 * Picks the home background image in priority order: a custom background, then a UR character
 * background, then a team background with tinted star sprites. The view is hidden first and shown
 * again by whichever branch applies. It returns true only when no branch applied and the view
 * stays hidden; every other path returns false.
 */
using UnityEngine;

public class HomeBackgroundView : ContentsBehaviour
{
	public GameImageView homeBackGroundImage;
	public GameObject objHomeStarAction;
	public UISprite[] spStars;

	// ===============================================  public methods  ================================================ //
	public bool SetData( MstCharaData mstCharaData )
	{	
		// Hidden up front, so it stays hidden on the path that returns true.
		UtilComponent.SetActive(gameObject, false);

		// カスタム背景なら無視する
		int customBgId = Cache.kvsOption.HomeCustomBgId;
		// Any stored id other than 1 is loaded as a custom background, and it wins over the
		// character's rarity and team.
		if( customBgId != 1) {
			UtilComponent.SetActive(gameObject, true);
			UtilComponent.SetActive(objHomeStarAction, false);
			homeBackGroundImage.imageType = APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG;
			homeBackGroundImage.LoadBackGroundImage(customBgId);
			return false;
		}

		// URなら URの背景を設定する
		if( mstCharaData.isRarityOverUR )
		{
			UtilComponent.SetActive(gameObject, true);
			UtilComponent.SetActive(objHomeStarAction, false);
			homeBackGroundImage.imageType = APP_DEFINE.FILE.IMAGE_TYPE.HOME_CHARA_BG;
			homeBackGroundImage.LoadBackGroundImage(mstCharaData.charaId);
			return false;
		}

		// チーム所属なら チームの背景を設定する. チーム所属ではないなら、背景はそのままでいい.
		if( 0 < mstCharaData.teamId )
		{
			UtilComponent.SetActive(gameObject, true);
			UtilComponent.SetActive(objHomeStarAction, true);
			homeBackGroundImage.imageType = APP_DEFINE.FILE.IMAGE_TYPE.HOME_TEAM_BG;
			homeBackGroundImage.LoadBackGroundImage(mstCharaData.teamId);

			// ★のアクションの色を変更する
			Color starColor = new Color();

			// チーム毎に変更
			APP_DEFINE.TEAM_ID teamType = UtilComponent.ConvertEnumVaule<APP_DEFINE.TEAM_ID>(mstCharaData.teamId);
			switch (teamType) {
			case APP_DEFINE.TEAM_ID.I7:
				starColor = APP_DEFINE.COLOR.colorHomeBackStarI7;
				break;
			case APP_DEFINE.TEAM_ID.TRIGGER:
				starColor = APP_DEFINE.COLOR.colorHomeBackStarTrigger;
				break;
			case APP_DEFINE.TEAM_ID.REVALE:
				starColor = APP_DEFINE.COLOR.colorHomeBackStarRevale;
				break;
			case APP_DEFINE.TEAM_ID.ZOOL:
				starColor = APP_DEFINE.COLOR.colorHomeBackStarZool;
				break;
			}

			foreach (UISprite star in spStars) {
				// 色つける
				star.color = starColor;
			}
			return false;
		}
		return true;
	}
		
}
