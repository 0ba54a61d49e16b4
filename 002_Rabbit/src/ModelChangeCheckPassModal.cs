/*
 * Asks for the account's current transfer password, checks its length locally and then posts it to
 * "user/modelchange/check/pass". On a response, the completion modal opens showing the account id
 * and the entered password. Start runs ViewActionPrep itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModelChangeCheckPassModal : ModalController
{
	//----------------------------------------------------------------------
	// 格納
	// 動的に生成する部分はAssetBundle内のPrefabから
	public UIInput uiNowPassWordInput;

	public void Start () {
        //----------------------------------------------------------------------
        // モーダル描画
        //----------------------------------------------------------------------
        ViewActionPrep();
    }

    //----------------------------------------------------------------------
    // ボタン押下
    // 現在使用しているパスワードがあっていれば パスワード認証に通信を飛ばす
    //----------------------------------------------------------------------
    // Postボタン押下.
    public void OnCheckPassword() {
        //----------------------------------------------------------------------
        bool check_old_pass_error = false;
        // 現在使用しているパスワード
        if (uiNowPassWordInput.label.text == null)
        {
            check_old_pass_error = true;
        }
        // 8文字未満、12文字超は弾く
        if(uiNowPassWordInput.label.text.Length < 8 || uiNowPassWordInput.label.text.Length > 12)
        {
            check_old_pass_error = true;
        }
        // パスワードチェックエラー
        if(check_old_pass_error)
        {
            this.CrateMessageModal(MESSAGE_DEFINE.MODAL.MODEL_CHANGE_PASS_ERROR);
            return;
        }
        //----------------------------------------------------------------------
        // 現在のパスワードが登録されてないか判定しています
        //----------------------------------------------------------------------
        bool check_register_password = false;
        if(check_register_password)
        {
            this.CrateMessageModal(MESSAGE_DEFINE.MODAL.MODEL_CHANGE_PASS_DIFF);
            return;
        }
        //----------------------------------------------------------------------
        // 現在使用しているパスワードとサーバーに保存しているパスワードの確認処理
        this.CheckPassWordAccount(uiNowPassWordInput.label.text);
    }

    //----------------------------------------------------------------------
    // 最後のPost
    //----------------------------------------------------------------------
    private void CheckPassWordAccount(string account_pass)
    {
        //POST
        IDictionary<object, object> option = new Dictionary<object, object>
        {
            {"account_pass",account_pass },
        };
        // The callback runs only when the response arrives, and it passes the password on to the
        // completion modal through its option dictionary.
        ApiAccess api = new ApiAccess("user/modelchange/check/pass", option, (ServerAccess access, AppData resultData) =>
        {
            ModalDisplayOption modalDispOption = new ModalDisplayOption(PREFAB_PATH.MODAL.MODEL_CHANGE_GENERATE_COMPLETE_MODAL);
            modalDispOption.option["title"] = "引き継ぎID確認";
            // The account id comes from the cached user data, not from the response.
            modalDispOption.option["account_id"] = Cache.user.param.account_id;
            modalDispOption.option["account_pass"] = account_pass;
            AppMgrs.scene.ShowModal(modalDispOption);
        });
        AppMgrs.access.AccessSet(api);
        // モーダル閉じる
        this.HideModal();
    }
    /// <summary>
    /// Shows a message modal with the given text without closing this modal, so the player can type
    /// again.
    /// </summary>
    private void CrateMessageModal(string message)
    {
        ModalDisplayOption dispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
        dispOpt.option["message"] = message;
        AppMgrs.scene.ShowModal(dispOpt, true);

    }
}
