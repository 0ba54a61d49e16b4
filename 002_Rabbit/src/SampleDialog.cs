/*
 * Test hooks that open and close dialogs through DialogManager, logging each action. One method
 * shows SampleDialogController bare. Another shows a ButtonStandardDialogController with a
 * MyConfig message and CONFIRM button type and chains decide and cancel callbacks that only log.
 * The last hides via DialogManager.Hide.
 */
using UnityEngine;

/**
* SampleDialogの起動方法を検証するクラス
*/
public class SampleDialog : MonoBehaviour
{
    // ------------------------------------------------
    // PUBLIC
    // ------------------------------------------------
    /**
    * SampleDialogControllerを表示する
    */
    public void OnShowSampleDialog()
    {
        Debug.Log("OnShowSampleDialog");

        DialogManager.Show<SampleDialogController>(false);
    }
    
    /**
    * BaseDialogControllerを表示する
    */
    public void OnShowBaseDialog()
    {
        Debug.Log("OnBaseSampleDialog");

        var controller = DialogManager.Show<ButtonStandardDialogController>(false);
        var config = new ButtonStandardDialogController.MyConfig();

        config.message = "サンプルです";
        config.buttonType = APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM;

        // The config is applied after Show and before the callbacks are attached, all on the
        // returned controller.
        controller
            .SetConfig(config)
            .SetDecideAction(_ => 
            {
                Debug.Log("決定ボタンが押されました");
            })
            .SetCancelAction(_ =>
            {
                Debug.Log("キャンセルボタンが押されました");
            })
        ;
    }

    /**
    * ダイアログ非表示
    */
    public void OnHide()
    {
        Debug.Log("OnHide");

        DialogManager.Hide();
    }
}
