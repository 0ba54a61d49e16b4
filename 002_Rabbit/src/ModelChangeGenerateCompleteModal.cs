/*
 * Fills two labels with the account id and password that ModelChangeCheckPassModal put in the
 * display option, then runs ViewActionPrep itself from Start.
 */
using UnityEngine;

public class ModelChangeGenerateCompleteModal : ModalController
{
    public UILabel lblaccount_id;
    public UILabel lblaccount_pass;

    public void Start () {
		// 受け取ったモーダルのデータからアカウントIDとアカウントパスワードをセットする
		string account_id = (string)modalDispOpt.option["account_id"];
		string account_pass = (string)modalDispOpt.option["account_pass"];
		UtilComponent.SetLabel (lblaccount_id,account_id);
		UtilComponent.SetLabel (lblaccount_pass,account_pass);
        //----------------------------------------------------------------------
        // モーダル描画
        //----------------------------------------------------------------------
        ViewActionPrep();
    }
}
