/// <summary>
/// チュートリアル用キャリブレーションの確認ダイアログ
/// </summary>
public class TutorialCalibrationDialogController : CalibrationDialogController
{
    /// <summary>プレハブパス</summary>
    public override string Path { get { return "Prefabs/Dialog/Tutorial/TutorialCalibrationDialog"; } }


    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public override DialogController SetData(params object[] args)
    {
        // The tutorial calibration can only be confirmed, never cancelled. The cancel button is
        // hidden here, and the Back button confirms too.
        UtilComponent.SetActive(this.cancelButton, false);              // キャンセルボタンでの遷移を非表示
        return base.SetData(args);
    }


    /// <summary>
    /// 端末の戻るボタンが押された時
    /// </summary>
    public override void OnAndroidBackButton()
    {
        // Back confirms the calibration instead of cancelling it.
        this.OnDecideButton();
    }
}
