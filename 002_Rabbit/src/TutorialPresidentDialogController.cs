/*
 * Shows an actor character with a series of tutorial messages and closes only after all messages
 * have been displayed. SetData takes the actor ID and message list, and ViewActionWillApper loads
 * the actor and starts the text. The text component's completion callback sets a flag that the OK
 * and back buttons wait for. Each press advances the text, and the first press after completion
 * runs the matching callback once and hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアル用コメント表示ダイアログ
/// </summary>
public class TutorialPresidentDialogController : BaseDialogController
{
    // 社員証背景のRoot
    public Transform presidentRoot;

    // メッセージ表示用コンポーネント
    public DisplayTextList displayTextList;

    // ページ遷移用のオブジェクト
    public ObjectTransitioner transitioner;

    // 表示する画像のID
    private int actorId;

    /// <summary>「OK」ボタン</summary>
    public UILabel lblButtonDone;

    /// <summary>「戻る」ボタン</summary>
    public UILabel lblButtonCancel;


    /// <summary>
    /// Set only by AllTextReadEnd, the completion callback handed to displayTextList.
    /// </summary>
    private bool isAllTextReaded; // すべてのテキストが表示しきったか
    /// <summary>
    /// Keeps the decide or cancel callback from running twice on repeated presses; reset each time
    /// the dialog appears.
    /// </summary>
    private bool isDoned;         // 一回処理したか

    List<string> messageList;

    public override string Path { get { return "Prefabs/Dialog/Tutorial/TutorialPresidentDialog"; } }


    /// <summary>
    /// ダイアログの設定
    /// </summary>
    /// <param name="args">キャラクターの画像に使用するID</param>
    /// <returns></returns>
    public override DialogController SetData(params object[] args)
    {
        this.actorId = this.GetArgs<int>(0, args);
        // An actor ID of 0 falls back to the default actor.
        if(this.actorId == 0)
        {
            this.actorId = APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID;
        }
        
        this.messageList = this.GetArgs<List<string>>(1, args);
       
        // Returns without calling the base SetData.
        return this;
    }

    #region implemented abstract members of DialogController
    public override DialogController SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE buttonType)
    {
        switch (buttonType)
        {
            case APP_DEFINE.MODAL.BUTTON_TYPE.TWO:
                UtilComponent.SetActive(this.decideButton, true);
                UtilComponent.SetActive(this.cancelButton, true);
                break;

            // The ONE type only hides cancel and leaves the decide button as it was; other types
            // change nothing.
            case APP_DEFINE.MODAL.BUTTON_TYPE.ONE:
                UtilComponent.SetActive(this.cancelButton, false);
                break;
        }
        return this;
    }
    #endregion

    protected override void ViewActionWillApper()
    {
        base.ViewActionWillApper();
        AdvActorCharaDataView adv = PrefabBehaviour.Load<AdvActorCharaDataView>(PREFAB_PATH.PARTS.ADV.ACTOR_CHARA, this.presidentRoot, string.Empty);
        // Puts the loaded actor on the dialog's layer so it renders with the dialog.
        GameObjectExtension.SetLayer(adv.gameObject, this.gameObject.layer); // 変に表示されないように
        adv.Init(this.actorId);
        adv.ViewWillApper();


        this.isDoned = false;

        if (this.displayTextList != null)
        {
            this.isAllTextReaded = false;

            this.displayTextList.InitText(this.messageList, this.AllTextReadEnd);
        }
    }

    private void AllTextReadEnd()
    {
        this.isAllTextReaded = true;
    }

    #region ボタン操作

    /// <summary>「OK」ボタン処理</summary>
    public override void OnDecideButton()
    {
        // Each press advances the text first; the dialog closes only once the completion flag is
        // set.
        this.displayTextList.PushNext();

        if (this.isAllTextReaded && !this.isDoned)
        {
            this.isDoned = true;
            if (this.decideAction != null)
            {
                this.decideAction();
            }
            this.Hide();
        }
    }

    /// <summary>「戻る」ボタン</summary>
    public override void OnCancelButton()
    {
        this.displayTextList.PushNext();

        if (this.isAllTextReaded && !this.isDoned)
        {
            this.isDoned = true;
            if (this.cancelAction != null)
            {
                this.cancelAction();
            }
            this.Hide();
        }
    }
    /// <summary>
    /// アンドロイドバックボタン
    /// </summary>
    public override void OnAndroidBackButton()
    {
    }
    #endregion ボタン操作
}
