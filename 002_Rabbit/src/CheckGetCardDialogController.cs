/*
 * Confirmation dialog shown before getting a card from the scout catalog. SetData stores the scout
 * detail, the chosen chara's master row and the SP cost, and must run before ViewActionPrep
 * because Init reads all three. Init fills labels with the cost, the SP held and the SP that would
 * remain. OnScout scans the master pick-up list for an unheld holding-type pick-up that emits this
 * chara. If none is found, it moves to the get-card panel. If one is found, it shows a notice that
 * leads back to the catalog page.
 */
using UnityEngine;

public class CheckGetCardDialogController : BaseDialogController
{
    public UILabel lblConfirmation;
    public UILabel lblHaveSPTitle;
    public UILabel lblHaveSP;
    public UILabel lblRemainSPTitle;
    public UILabel lblRemainSP;
    public UILabel lblOkBtn;
    
    /// <summary>
    /// Set only by SetData and read by Init and OnScout; they stay null or zero until SetData runs.
    /// </summary>
    private ScoutDetailData scoutData;
    private MstScoutCharaData scoutCharaData;
    private int useSP;

    // ------------------------------------------
    // DialogController

    public override string Path
    {
        get { return "Prefabs/Dialog/Scout/ScoutCheckGetCardDialog"; }
    }

    /// <summary>
    /// Arguments are read by position: 0 is the ScoutDetailData, 1 the MstScoutCharaData, 2 the SP
    /// cost as int. Returning this lets the caller chain after Show.
    /// </summary>
    public override DialogController SetData(params object [] args)
    {
        scoutData = GetArgs<ScoutDetailData>(0, args);
        scoutCharaData = GetArgs<MstScoutCharaData>(1, args);
        useSP = GetArgs<int>(2, args);

        return this;
    }

    protected override void ViewActionPrep ()
    {
        Init(useSP);
        // 他にアニメがないのでここで終了予約
        ViewPreped();
    }
    
    // ------------------------------------------
    // Private Function

    private void Init(int useSP)
    {
        UtilComponent.SetLabel(lblOkBtn, MESSAGE_DEFINE.BUTTON.DONE);

        // The "#,0" format groups thousands, so 12345 becomes "12,345" under a comma-grouping
        // culture. The placeholders receive cost, rarity name and chara name in that order.
        UtilComponent.SetLabel(lblConfirmation, string.Format(MST_MESSAGE.SCOUT_CATALOG.CHECK_MODAL_ATTENTION_TEXT,
                                               useSP.ToString("#,0"),
                                               scoutCharaData.mChara.mstCharaRare.name,
                                               scoutCharaData.mChara.name));

        UtilComponent.SetLabel(lblHaveSPTitle, MST_MESSAGE.GACHA.HAVE_SP);
        UtilComponent.SetLabel(lblRemainSPTitle, MST_MESSAGE.GACHA.REMAIN_SP);

        // SPの計算をして反映
        UtilComponent.SetLabel(lblHaveSP, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_WHITE_SP, scoutData.haveSP.ToString("#,0")));
        // Remaining SP is haveSP minus useSP, e.g. 5,000 held and 3,000 used shows "2,000".
        // Nothing here clamps it, so a cost above the held SP prints a negative value.
        UtilComponent.SetLabel(lblRemainSP, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_PINK_SP, (scoutData.haveSP - useSP).ToString("#,0")));
    }


    // ------------------------------------------
    // Event Trigger
    /// <summary>
    /// スカウト
    /// </summary>
    public void OnScout()
    {
        // 該当キャラが排出されるピックアップをすべて持っているなら判定
        bool isAnyCanNotScout = true;
        // Only entries whose isHoldingPickUp() is true and whose id is absent from the user's
        // holdingPickUpDatas are examined further.
        foreach (var element in Cache.mst.scoutPickUpData)
        {
            if (element.Value.isHoldingPickUp() && 
                !scoutData.holdingPickUpDatas.ContainsKey(element.Value.scoutPickUpId))
            {
                // Secret charas are looked up in the secret id dictionary and others in the normal
                // one. The first hit clears the flag and ends the scan.
                if (scoutCharaData.isSecret ? element.Value.scoutPickUpSecretCharaIdsDict.ContainsKey(scoutCharaData.charaId)
                                            : element.Value.scoutPickUpCharaIdsDict.ContainsKey(scoutCharaData.charaId))
                {
                    isAnyCanNotScout = false;
                    break;
                }
            }
        }

        // The flag is still true when no unheld holding pick-up emits this chara, and only then
        // does the card panel open.
        if (isAnyCanNotScout)
        {
            var scoutPickUpId = 0;
            // There is no break, so when several held pick-ups contain the chara, the last one
            // enumerated supplies the id. If none matches, the id stays 0.
            foreach (var element in scoutData.holdingPickUpDatas.Values)
            {
                if (scoutCharaData.isSecret ? element.scoutPickUpSecretCharaIdsDict.ContainsKey(scoutCharaData.mChara.charaId)
                                            : element.scoutPickUpCharaIdsDict.ContainsKey(scoutCharaData.mChara.charaId))
                {
                    scoutPickUpId = element.scoutPickUpId;
                }
            }

            PanelDisplayOption op = new ScoutCatalogGetCardPanelDisplayOption(scoutPickUpId, scoutCharaData);
            AppMgrs.scene.Next(op, false);
        }
        else
        {
            // One-button notice whose decide callback returns to the scout catalog page.
            DialogManager.Show<ButtonStandardDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                .SetMessage(MST_MESSAGE.SCOUT_CATALOG.CAN_NOT_SCOUT_CHARA, 0)
                .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ =>
                {
                    PageDisplayOption op = new ScoutCatalogPageDisplayOption();
                    AppMgrs.scene.Next(op, true);
                }, 0);
        }
    }
}
