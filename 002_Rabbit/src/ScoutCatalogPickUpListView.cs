/*
 * One page of pick-up character cards: Init loads a card prefab for each character into trGrid and
 * binds it to the pick-up that lists that character, and SelectCard opens the chosen card's detail
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoutCatalogPickUpListView : BaseDataView
{
	public Transform trGrid;
	/// <summary>
	/// Page position set by Init; the parent view uses it to pick the dot and the neighbouring
	/// pages.
	/// </summary>
	public int index;

	private ScoutDetailData scoutData;

	public void Init(List<ViewCharaData> scoutCharaList, ScoutDetailData scoutData, int index)
	{
		this.scoutData = scoutData;
		this.index = index;
		foreach (ViewCharaData scoutChara in scoutCharaList)
		{
			ScoutCatalogCharaCardDataView scoutCatalogCharaCardDataView = PrefabBehaviour.Load<ScoutCatalogCharaCardDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_CARD_VIEW, trGrid);
			// Pick-ups are searched in order and the first one that lists the character's charaId
			// wins, with the normal map checked before the secret map of the same pick-up. The
			// matched map's value goes to the card's Init, and both card buttons are wired to
			// SelectCard.
			using (IEnumerator<MstScoutPickUpData> enumerator = scoutData.holdingPickUpDatas.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MstScoutPickUpData current = enumerator.Current;
					if (!current.scoutPickUpCharaIdsDict.ContainsKey(scoutChara.MCharaData.charaId))
					{
						if (current.scoutPickUpSecretCharaIdsDict.ContainsKey(scoutChara.MCharaData.charaId))
						{
							scoutCatalogCharaCardDataView.Init(scoutChara, current, scoutData, current.scoutPickUpSecretCharaIdsDict[scoutChara.MCharaData.charaId]);
							scoutCatalogCharaCardDataView.InitBtn(scoutCatalogCharaCardDataView.pressBtn, SelectCard);
							scoutCatalogCharaCardDataView.InitBtn(scoutCatalogCharaCardDataView.scoutBtnPress, SelectCard);
							break;
						}
						continue;
					}
					scoutCatalogCharaCardDataView.Init(scoutChara, current, scoutData, current.scoutPickUpCharaIdsDict[scoutChara.MCharaData.charaId]);
					scoutCatalogCharaCardDataView.InitBtn(scoutCatalogCharaCardDataView.pressBtn, SelectCard);
					scoutCatalogCharaCardDataView.InitBtn(scoutCatalogCharaCardDataView.scoutBtnPress, SelectCard);
					break;
				}
			}
			// Runs even when no pick-up matched; in that case the card has skipped Init and button
			// setup.
			scoutCatalogCharaCardDataView.ViewWillApper();
		}
	}

	public void SelectCard(BaseDataView baseDataView)
	{
		// The next scene gets the selected card's character data and pick-up id together with this
		// page's scout data.
		ScoutCatalogCharaCardDataView scoutCatalogCharaCardDataView = baseDataView as ScoutCatalogCharaCardDataView;
		ScoutCatalogCheckGetCardPanelDisplayOption displayOption = new ScoutCatalogCheckGetCardPanelDisplayOption(scoutCatalogCharaCardDataView.scoutCharaData, scoutCatalogCharaCardDataView.scoutPickUpId, scoutData);
		AppMgrs.scene.Next(displayOption);
	}
}
