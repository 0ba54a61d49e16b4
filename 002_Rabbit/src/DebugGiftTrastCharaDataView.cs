/*
 * Debug list row for one owned character that raises its trust through the test trust API. Init
 * fills the gauge from the character's trust and derives upTrust from the slider, and
 * ChangeSelectTrust recomputes upTrust each time it is called. OnGiftTrast posts upTrust and, on
 * success, redraws the gauge locally. OnTapTvReset posts a reset by chara style id and only shows
 * a message.
 */
using System.Collections;
using System.Collections.Generic;

/*
 * Debug信頼度を上げるキャラ一覧
 */
public class DebugGiftTrastCharaDataView : CharaDataView
{
	// プロパティ -------------------------
	// UI -------------------------
	public UISlider slider;
    public UILabel lblUpTrust;

    public UnityEngine.GameObject trustGauge; // 信頼度ゲージ本体

    public UISprite spNowTrust; // 現在の信頼度
    public UILabel lblNowTrust; // 現在の信頼度

    public UnityEngine.GameObject trustMAX; // 信頼度MAXの表示

	// 変数 -------------------------
    private int upTrust; // 信頼度のしょてい
	// メソッド -------------------------

	/**
	 * 初期化
	 */
	public override void Init(UserCharaData uCharaData)
	{
        // Runs first because the later steps read userCharaData, which this class does not set
        // itself.
        base.Init(uCharaData);
        InitTrustGauge();
        ChangeSelectTrust();
    }

    /*
	 * 現時点で選択されている信頼度を演算して表示
	 * json的には使わない
	 */
    public void ChangeSelectTrust(){
        // The slider's 0–1 value is scaled to 0–100 and the current trust is subtracted. For
        // example, slider 0.8 with trust 30 gives 50, while trust 90 gives -10, which is clamped
        // to 0 below.
        upTrust = (int)(slider.value * 100) - userCharaData.GetUserCharaTrust();
        if(upTrust <= 0){
            upTrust = 0;
        }
        UtilComponent.SetLabel(this.lblUpTrust, string.Format("{0}付与する", this.upTrust));
    }

    private void InitTrustGauge()
	{
		// ゲージ全体を表示.
        UtilComponent.SetActive(this.trustGauge, true);

		// 信頼度ゲージ.
        int nowTrust = this.userCharaData.trust;
        if (nowTrust < 100)
        {
            // The gauge fills in proportion, e.g. trust 45 gives 0.45; at 100 or more the MAX
            // marker shows instead.
            this.spNowTrust.fillAmount = (float)(nowTrust / 100f);
            this.lblNowTrust.text = string.Format("{0}",nowTrust);
        }
        else
        {
            // 信頼度Max表示
            UtilComponent.SetActive(this.trustMAX, true);
            UtilComponent.SetLabel(this.lblUpTrust, "付与できません");

        }
    }

    /*
     * 信頼度付与
     */
    public void OnGiftTrast(){
        IDictionary<object, object> param = new Dictionary<object, object>();

        param.Add("chara_id", userCharaData.charaId);
        // Sends the value last computed by ChangeSelectTrust; the success callback reads upTrust
        // again when it runs.
        param.Add("up_trust", upTrust);

        ApiAccess apiAccess = new ApiAccess("test/trust/index", param,
                                            delegate(ServerAccess serverAceess, AppData resultData)
                                            {
                                                ModalDisplayOption next = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
                                                next.option["message"] = string.Format("信頼度を{0}付与しました！",upTrust);
                                                
                                                // Adds the gifted amount to the locally held trust
                                                // rather than reading a value from resultData. For
                                                // example, 30 + 50 = 80 fills the gauge to 0.8,
                                                // while 60 + 50 = 110 shows the MAX marker.
                                                int nowTrust = userCharaData.GetUserCharaTrust() + upTrust;
                                                if (nowTrust < 100){
                                                    this.spNowTrust.fillAmount = (float)(nowTrust / 100f);
                                                     UtilComponent.SetLabel(this.lblNowTrust, nowTrust, false);
                                                }else{
                                                    UtilComponent.SetActive(this.trustMAX, true);
                                                }
    											AppMgrs.scene.ShowModal(next);
											});

        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    public void OnTapTvReset(){
        
        IDictionary<object, object> param = new Dictionary<object, object>();

        // The reset is keyed by the style id of the master character, not by charaId as in
        // OnGiftTrast.
        param.Add("chara_style_id", userCharaData.mstChara.charaStyleId);

        ApiAccess apiAccess = new ApiAccess("test/trust/reset_trust", param,
                                            delegate(ServerAccess serverAceess, AppData resultData)
                                            {
                                                ModalDisplayOption next = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
                                                next.option["message"] = string.Format("信頼度とrabiTVの開放状況をリセットしました");
                                                // Only a message is shown; the gauge on this row is
                                                // not redrawn.
                                                AppMgrs.scene.ShowModal(next);
                                            });

        AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
}
