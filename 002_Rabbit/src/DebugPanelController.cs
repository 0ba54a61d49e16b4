/*
 * Main debug menu in which each public method performs one debug action. Some act at once, such as
 * reboot, cache clearing, full download, local reset or battery readout; others open another debug
 * panel or modal. Panel moves go through AppMgrs.scene.Next and modals through ShowModal, while
 * server-side debug actions call test APIs through AppMgrs.access. btns is hidden while the ending
 * view plays and is shown again from its callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * Debug情報パネル
 */
public class DebugPanelController : PanelController
{
	// プロパティ -------------------------
	// UI -------------------------
	public UnityEngine.GameObject btns;
	public UILabel lblSupportScore; // 支援者スコア加算表示
	public UILabel lblScoreBase; // 基準時間スコア減少表示
	public UILabel lblBattery; // バッテリー残量表示
	public UISprite spBg;      // パネル画像

	// メソッド -------------------------
	/**
	 * 表示時
	 */
	override protected void ViewActionWillApper()
	{
        base.ViewActionWillApper();
    }

	public void OnStart(){
		AppMgrs.app.Reboot();
	}

    public void CacheFileDelete()
    {
        // The coroutine runs on this panel, so it stops if the panel's object is destroyed or
        // deactivated before it ends.
        StartCoroutine(AppMgrs.scene.cacheFileMgr.CacheClearCoroutine(false));
    }

    public void AllFileDl()
    {
        // No completion callback; every entry of Cache.resource.fileAllList is queued with the
        // Download loader type.
        ResourceDownLoad rl = new ResourceDownLoad(null);
        
		rl.AddFileList(Cache.resource.fileAllList);

        AppMgrs.access.AccessKeeperSet(rl, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
    }

    public void PseudoUnInstall()
    {
        // In-memory flags are cleared first, then both key-value stores are reset, and then the
        // cached files are removed.
        Cache.kvsLocal.singuped = 0;
        Cache.isStartUpFlg = false;
        Cache.isDbDownloadEnd = false;
        
        Cache.kvsUser.Reset();
        Cache.kvsLocal.Reset();

        StartCoroutine(AppMgrs.scene.cacheFileMgr.CacheClearCoroutine(false));
        
    }

    public void OnPushTutorialStep()
    {
        ModalDisplayOption nextModalOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.TUTORIAL_STEP_TEST_MODAL);
        AppMgrs.scene.ShowModal(nextModalOpt);
    }

	public void OnConig(){
		ModalDisplayOption next = new ModalDisplayOption(PREFAB_PATH.MODAL.DEBUG_CONFIG_SETTING);
		AppMgrs.scene.ShowModal(next,true);
	}

    public void OnCharaDataCheck()
    {
		PanelDisplayOption next = new DebugCharaDataPanelDisplayOption();
		AppMgrs.scene.Next(next, false);
    }
    public void OnUserControll()
    {
        PanelDisplayOption next = new DebugUserControllPanelDisplayOption();
		AppMgrs.scene.Next(next, false);
    }
    public void OnFileControll()
    {
        PanelDisplayOption next = new DebugFileControllPanelDisplayOption();
		AppMgrs.scene.Next(next, false);
    }

    public void OnDataOperate()
    {
        PanelDisplayOption next = new DebugDataOperatePanelDisplayOption();
		AppMgrs.scene.Next(next, false);
    }

    public void OnEventData()
    {
        PanelDisplayOption next = new DebugEventDataPanelDisplayOption();
		AppMgrs.scene.Next(next, false);
    }
    

    
    public void OnTimeChange()
    {
        ModalDisplayOption opt = new ModalDisplayOption(PREFAB_PATH.MODAL.TEXT_INPUT_MODAL);
        opt.option["message"] = "行きたい未来を入力しよう！\n\n※数値だけを入力してね\n何も入力しないで決定を押すと現在に戻ります。";
        // The field defaults to 0, and the text is sent as typed without checking that it is a
        // number.
        opt.option["inputText"] = "0";
        opt.action[BTN_TYPE.DONE] = new ModalBtnOption(
            MESSAGE_DEFINE.BUTTON.DONE,
            APP_DEFINE.SE_ID.DONE,
            (ModalDisplayOption _modalDispOpt) =>
            {
                // Modal is read when DONE fires, after ShowModal has attached the controller.
                TextInputModalController ss = opt.Modal as TextInputModalController;
                IDictionary<object, object> param = new Dictionary<object, object>();
                // Sends the input's label text as it stands when DONE is pressed.
                param.Add("time", ss.uiInput.label.text);
                var apiAccess = new ApiAccess("test/time/index", param, delegate(ServerAccess s, AppData a)
                {
                    AppDebug.Log("未来に行くよ");
					// The app reboots only after the server call succeeds.
					AppMgrs.app.Reboot();
                });
                AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
            }
        );
        AppMgrs.scene.ShowModal(opt);
    }

    public void MusicTestTool()
    {
        AppMgrs.app.LoadLevel(APP_DEFINE.SCENE.TYPE.OTO_DEBUG_PLAY);
    }

    public void DoneAccounting()
    {
        ModalDisplayOption nextModalOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.ACCOUNTING_TEST_MODAL);
        AppMgrs.scene.ShowModal(nextModalOpt);
    }

    public void OnEnding()
    {
        UtilComponent.SetActive(btns, false);
        // Buttons are hidden before the view loads and restored only in the end callback, which
        // also destroys the view and shows the header and footer again.
        var ending = PrefabBehaviour.Load<EndingView>(PREFAB_PATH.PARTS.ENDING.ENDING_VIEWR, gameObject.transform);
        ending.ViewWillApper();
        ending.Init(APP_DEFINE.ENDING.TYPE.RANKING, delegate()
        {
            UtilComponent.DestroyObj(ending);
            UtilComponent.SetActive(btns, true);
            AppMgrs.scene.ApearHeaderFooter(true, true);
			UnityEngine.Debug.LogError("コールバックチェック");
        });
    }

    public void OnEvent()
    {
        // A fixed event id of 100 is used for both the event display and its top panel.
        int eventId = 100;
        AppMgrs.scene.Next(
            new EventDisplayOption(eventId),
            new EventTopPanelDisplayOption(eventId),
            true
        );
    }
    
    public void OnGallery()
    {
        AppMgrs.scene.Next(
            new GalleryDisplayOption(),
            new GalleryTopPanelDisplayOption(),
            true
        );
    }
    
    public void OnRenameToHash()
    {
        StartCoroutine(AppMgrs.scene.cacheFileMgr.ToHashCoroutine());
    }

    private void newInfoApiSuccess(Access access, AppData resultData)
    {
        // Refreshes the cached system info from the action node of the response.
        Cache.sysinfo.UpdateSysInfoData(resultData["action"]);
    }

    public void CheckCriAtomBusSetting()
    {
        AppMgrs.scene.Next(new DebugLevelMeterPanelDisplayOption());
    }
    public void ResetSubTutorial()
    {
        Cache.kvsUser.RemoveKey(AppKvsUser.KEY.LOOKED_SUB_TUTORIAL);
        Cache.kvsUser.RemoveKey(AppKvsUser.KEY.LOOKED_EVENT_SUB_TUTORIAL);
    }
    
    public void OnGooglePlay()
    {
        AppMgrs.scene.Next(new DebugGooglePlayPanelDisplayOption());
    }
    
    public void OnAppException()
    {
        AppMgrs.scene.Next(new DebugAppExceptionPanelDisplayOption());
    }

    public void OnBatteryInfo()
    {
        // The battery level is read twice, once for the label and once for the log.
        UtilComponent.SetLabel(lblBattery,BatteryManager.GetBatteryInfo() + "%");
        AppDebug.Log("バッテリー残量" + BatteryManager.GetBatteryInfo());
        //充電状態に応じて背景色変更
        int plugged = BatteryManager.GetPluggedStatus();
        // Any status other than 1 or 2, e.g. 0 or 3, falls through to green.
        if(plugged == 1)
        {
            UtilComponent.SetSprite(spBg, UnityEngine.Color.red);
        }else if(plugged == 2)
        {
            UtilComponent.SetSprite(spBg, UnityEngine.Color.blue);
        }else//それ以外はすべて標準色に
        {
            UtilComponent.SetSprite(spBg, UnityEngine.Color.green);//標準
        }
    }

    public void OnPushSupportOn()
    {
        DispSupportScore();
    }

    public void OnPushScoreDown()
    {
        DispScoreRate();
    }

    private void DispSupportScore()
    {
        // This method only sets the label text.
        UtilComponent.SetLabel(lblSupportScore, "フレンド加算:On");
    }
	private void DispScoreRate()
    {
        UtilComponent.SetLabel(lblScoreBase, "スコア減少:Off");
    }
}
