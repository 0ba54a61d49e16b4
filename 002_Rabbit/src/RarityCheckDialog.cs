/*
 * Warns before cards are sold. SetData keeps only card-type entries, and ViewActionPrep wires the
 * data list to the chara view prefab with CharaDataViewInitAction. ViewActionDidApper then picks
 * the cards worth warning about, fills the list and writes the warning into the title. Only secret
 * cards and cards whose rarity id is above 2 are listed; every other card is left out of the view.
 */
using static APP_DEFINE;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

/// <summary>
/// レア度確認ダイアログ
/// </summary>
public class RarityCheckDialog : BaseDialogController
{
	#region SerializeField
	[SerializeField]
	private UIGrid charaGrid;
	[SerializeField]
	private DataViewListComponent dataViewListComponent;
	#endregion

	#region インスタンス変数
	private List<SelectCharaData> selectCharaData = new List<SelectCharaData>();
	#endregion

	#region プロパティ
	public override string Path
	{
		get { return "Prefabs/Dialog/RarityCheckDialog"; }
	}
	#endregion

	#region メソッド
	public override DialogController SetData (params object[] args)
	{
        var list = GetArgs<List<SelectCharaData>>(0, args);

        //カードタイプのみ抽出
        selectCharaData = list.Where(e => e.Type == CARD.CHARA_LIST_TYPE.CARD).ToList();

        return this;
	}

    #region DataViewSettings

    protected override void ViewActionPrep()
    {
        dataViewListComponent.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, CharaDataViewInitAction, charaGrid);
        base.ViewActionPrep();
    }

    protected override void ViewActionDidApper()
    {
        // Sorts in place from highest to lowest mstChara rarity, e.g. ids 3, 5, 4 become 5, 4, 3,
        // so rarer cards come first in the list.
        selectCharaData.Sort((a, b) => b.UserCharaData.mstChara.rareId - a.UserCharaData.mstChara.rareId);
        var viewCharaData = new List<SelectCharaData>();
        bool existSecret = false;  //秘密カードが含まれているか
        bool existSR = false;  //SRカードが含まれている
        bool existBrooch = false;//ブローチ装備中のカードが含まれているか

        for (int i = 0; i < selectCharaData.Count; i++)
        {
            // Secret is checked first, so a secret card sets only the secret flag even when its
            // rarity is above 2.
            if (selectCharaData[i].UserCharaData.isSecret)
            {
                //秘密カードが含まれる場合、フラグをONに
                existSecret = true;
                viewCharaData.Add(selectCharaData[i]);
            }
            else if (selectCharaData[i].UserCharaData.mstCharaRare.rareId > 2)
            {
                //ブローチを付けている場合、フラグをONに
                if (Cache.user.GetCharaEquipBroochDataList(selectCharaData[i].UserCharaData.charaUniqueId).Count > 0)
                {
                    // The brooch flag can only be set inside the SR branch, so it never appears
                    // without the SR flag.
                    existBrooch = true;
                }
                //SRカードが含まれる場合、フラグをONに
                existSR = true;
                viewCharaData.Add(selectCharaData[i]);
            }
        }

        // The list is filled on the next frame through UniRx, after this method has returned and
        // the title has been set.
        Observable.NextFrame().First().Subscribe(_ =>
        {
            dataViewListComponent.InitData(viewCharaData);
        });

        //警告文
        string notice = "";
        // The notice is built in the order SR, brooch, secret, with a joiner before each later
        // part; e.g. SR and secret give SALE_SR, the new-line joiner, then SALE_SECRET. With no
        // flag the notice stays empty.
        if (existSR)
        {
            notice += MST_MESSAGE.CHARA.SALE_SR;
        }
        if (existBrooch)
        {
            if (notice != string.Empty) { notice += MST_MESSAGE.CHARA.SALE_NOTICE_AND; }
            notice += MST_MESSAGE.CHARA.SALE_BROOCH;
        }
        if (existSecret)
        {
            if (notice != string.Empty) { notice += MST_MESSAGE.CHARA.SALE_NOTICE_AND_NEW_LINE; }
            notice += MST_MESSAGE.CHARA.SALE_SECRET;
        }

        UtilComponent.SetLabel(lblTitle, string.Format(MST_MESSAGE.CHARA.SALE_NOTICE_MESSAGE, notice));

        base.ViewActionDidApper();
    }

    /// <summary>
    /// Called by the data list for each row; it shows the card, its brooch icons and a level label,
    /// and turns off the card collider so rows can't be tapped.
    /// </summary>
    private void CharaDataViewInitAction(PrefabBehaviour prefabComponent, object data)
    {
        var charaDataView = prefabComponent as CharaDataView;
        var selectCharaData = data as SelectCharaData;
        charaDataView.Init(selectCharaData.UserCharaData);
        charaDataView.SetBroochIcon(Cache.user.GetCharaEquipBroochDataList(selectCharaData.UserCharaData.charaUniqueId));
        UtilComponent.SetLabel(charaDataView.lblSortLv, "Lv." + SortLogic.GetSortInfoValue(SORT.CARD_SORT_TYPE.LEVEL, selectCharaData.UserCharaData));
        UtilComponent.SetActive(charaDataView.lblSortLv, true);
        UtilComponent.SetBoxCollider(charaDataView.cardBoxCollider, false);
        charaDataView.ViewWillApper();
    }

    #endregion

    #endregion
}
