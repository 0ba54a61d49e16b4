/*
 * Shows a tutorial character card with its name and asks the player to confirm the choice,
 * reporting the answer through decideAction or cancelAction. SetData stores the character master,
 * and ViewActionPrep builds the card from it, so SetData must come first.
 */
using UnityEngine;

/// <summary>
/// チュートリアル用キャラ詳細確認ダイアログ
/// </summary>
public class TutorialSelectCharaDialogController : BaseDialogController
{

    /// <summary>「キャラ絵」</summary>
    public Transform trImageRoot;

    /// <summary>「キャラ名」テキスト</summary>
    public UILabel lblCharaName;

    /// <summary>「このキャラがいいですか？」テキスト</summary>
    public UILabel lblDecideCharaText;

    MstCharaData mstCharaData;

    /// <summary>プレハブパス</summary>
    public override string Path { get { return "Prefabs/Dialog/Tutorial/TutorialSelectCharaDialog"; } }

    /// <summary>ダイアログの設定</summary>
    /// <param name="args">キャラクターマスタ</param>
    public override DialogController SetData(params object[] args)
    {
        //【0】アイドルマスタ
        mstCharaData = this.GetArgs<MstCharaData>(0, args);

        return this;
    }

    /// <summary>画面表示する</summary>
    protected override void ViewActionPrep()
    {
        CharaCardDataView card = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, this.trImageRoot.transform, null);
        // The card is built from master data alone through a new ViewCharaData wrapper.
        card.InitMaster(new ViewCharaData(mstCharaData));
        card.ViewWillApper();

        UtilComponent.SetLabel(this.lblCharaName, mstCharaData.name);
        // The question uses the profile's name, while the label above uses the character's own
        // name.
        UtilComponent.SetLabel(this.lblDecideCharaText, string.Format(MST_MESSAGE.CHARA_SELECT.DECIDE_CHARA_TEXT, mstCharaData.mstProfile.name));


        // Marks preparation done directly instead of calling base.ViewActionPrep.
        this.ViewPreped();
    }

    /// <summary>「OK」ボタン処理</summary>
    public override void OnDecideButton()
    {
        // Ignores presses whenever IsShowing is false.
        if (this.IsShowing == false)
        {
            return;
        }

        if (this.decideAction != null)
        {
            this.decideAction();
        }

        this.Hide();
    }
    /// <summary>「戻る」ボタン処理</summary>
    public override void OnCancelButton()
    {
        if (this.IsShowing == false)
        {
            return;
        }

        if (this.cancelAction != null)
        {
            this.cancelAction();
        }

        this.Hide();
    }
    public override void OnAndroidBackButton()
    {
        // The Android back button acts as cancel.
        this.OnCancelButton();
    }
}
