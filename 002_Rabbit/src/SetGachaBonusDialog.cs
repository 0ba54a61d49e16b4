/*
 * Bonus dialog for set gachas, built on GachaBonusDialog. When the group status is SET, prep
 * replaces the notice text and sets up a button that moves the scene to mail.
 */
using UnityEngine;


/// <summary>
/// セットガチャのボーナスダイアログ
/// </summary>
public class SetGachaBonusDialog : GachaBonusDialog
{
    /// <summary>メールへ誘導するためのボタン</summary>
    [SerializeField]
    ButtonComponent mailButton;


    /// <summary>
    /// プレハブのパス
    /// </summary>
    public override string Path { get { return "Prefabs/Dialog/Gacha/SetGachaBonusDialog"; } }

    protected override void ViewActionPrep()
    {
        if (mstGachaGroupData.status == APP_DEFINE.GACHA.GACHA_STATUS.SET)
        {
            UtilComponent.SetLabel(lblNotice, MST_MESSAGE.GACHA.SET_GACHA_BONUS_NOTICE);

            mailButton.BtnInit(new ModalBtnOption(MST_MESSAGE.MAIL.MAIL_TRANSITION, APP_DEFINE.SE_ID.DONE, 
                                                  delegate{
                                                        // The button opens the mail scene with fresh display
                                                        // options.
                                                        AppMgrs.scene.Next(new MailDisplayOption(), new MailTopPanelDisplayOption());
                                                  }),
                               ButtonComponent.Trigger.OnClick);
        }
        // The base prep runs after the set-specific setup, whatever the status.
        base.ViewActionPrep();
    }
}
