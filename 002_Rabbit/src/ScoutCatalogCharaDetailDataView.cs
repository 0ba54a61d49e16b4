/*
 * Character detail panel for the scout catalog that adds owned and not-owned badges and the extra
 * item image on top of the base detail view. A character counts as owned when any entry in the
 * user's character list or character storage matches both its charaId and its secret flag. For
 * characters flagged as material storage, both badges stay hidden.
 */
using UnityEngine;

public class ScoutCatalogCharaDetailDataView : BaseCharaDetailDataView
{
	[Header("Scout")]
	[SerializeField]
	private UISprite spNotHaveChara;

	[SerializeField]
	private UISprite spHaveChara;

	[SerializeField]
	private UILabel lblNotGet;

	[SerializeField]
	private UILabel lblGet;

	[SerializeField]
	private UISprite additionalItemImage;

	public override void Init(ViewCharaData _charaData)
	{
		base.Init(_charaData);

		bool hasChara = false;
		foreach(var userCharaData in Cache.user.chara.Values)
		{
			if(userCharaData.charaId == _charaData.MCharaData.charaId && userCharaData.isSecret == _charaData.IsSecret)
			{
				hasChara = true;            //キャラが入手済みです
				break;
			}
		}

		foreach(var userCharaStorageData in Cache.user.charaStorage.Values)
		{
			if(userCharaStorageData.charaId == _charaData.MCharaData.charaId && userCharaStorageData.isSecret == _charaData.IsSecret)
			{
				hasChara = true;            //キャラが入手済みです
				break;
			}
		}

		bool isMatStorage = (_charaData.MCharaData.materialStorageFlg == (int)(APP_DEFINE.FLG.MATERIAL_STORAGE.TRUE));
		UtilComponent.SetActive(spNotHaveChara, !hasChara && !isMatStorage);
		UtilComponent.SetActive(spHaveChara, hasChara && !isMatStorage);

		UtilComponent.SetLabel(lblNotGet, MST_MESSAGE.SCOUT_CATALOG.SCOUT_NOT_GET);
		UtilComponent.SetLabel(lblGet, MST_MESSAGE.SCOUT_CATALOG.SCOUT_GET);
		APP_DEFINE.CARD.SetAdditionalItemImage(ref additionalItemImage, _charaData.MCharaData.charaId);
	}
}
