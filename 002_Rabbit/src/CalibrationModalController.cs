/*
 * Calibration modal that can hide its cancel button on request. It hands the next page, the panel
 * and the page parameter to the timing checker; these are read from the display options under the
 * three static key names. The checker is initialised with the current level name before its timing
 * run starts with those targets.
 */
using UnityEngine;

/// <summary>
/// リズムゲーム補正モーダルコントローラ
/// ExternalModalController -> OptionModalController -> CalibrationModalController
/// </summary>
public class CalibrationModalController : ModalController
{
	/// <summary>
	/// 補正用コンポーネント
	/// </summary>
	public OtoTimingCheckModal timingChecker;

	/// <summary>
	/// キャンセルボタン
	/// </summary>
	public GameObject cancelButton;

	/// <summary>
	/// 「次に遷移するページ(APP_DEFINE.PAGE_ID)」をModalDisplayOption.optionに格納するときのキー名
	/// </summary>
	public static string KeyNameNextPageID = "nextPage";

	/// <summary>
	/// 「次に表示するパネル(APP_DEFINE.PANEL_ID)」をModalDisplayOption.optionに格納するときのキー名
	/// </summary>
	public static string KeyNameNextPanelID = "nextPanel";

	/// <summary>
	/// 「次に表示するパネル(AppData)」をModalDisplayOption.optionに格納するときのキー名
	/// </summary>
	public static string keyNameParam = "nextPageParam";

	/// <summary>
	/// 描画より先に呼ばれる処理を記述するファンクション
	/// </summary>
	protected override void ViewActionPrep()
	{
		// Cancel visibility changes only when the hide_cancel key is present; otherwise the button
		// keeps its prefab state.
		if (modalDispOpt.option.ContainsKey("hide_cancel"))
		{
			bool hide_cancel = (bool)modalDispOpt.option["hide_cancel"];
			UtilComponent.SetActive(cancelButton, !hide_cancel);
		}

		base.ViewActionPrep();
	}

	/// <summary>
	/// 補正ボタンを押下
	/// </summary>
	public void OnPushTimingCheck()
	{
		// Each target defaults to NONE or null when its key is missing. The parameter is also null
		// if the stored value isn't AppData.
		APP_DEFINE.PAGE_ID nextPage = APP_DEFINE.PAGE_ID.NONE;
		APP_DEFINE.PANEL_ID nextPanel = APP_DEFINE.PANEL_ID.NONE;
		AppData nextPageParam = null;
		if (modalDispOpt.option.ContainsKey(KeyNameNextPageID))
		{
			nextPage = (APP_DEFINE.PAGE_ID)modalDispOpt.option[KeyNameNextPageID];
		}

		if (modalDispOpt.option.ContainsKey(KeyNameNextPanelID))
		{
			nextPanel = (APP_DEFINE.PANEL_ID)modalDispOpt.option[KeyNameNextPanelID];
		}

		if (modalDispOpt.option.ContainsKey(keyNameParam))
		{
			// パラメータがあったら画面遷移時にきちんと入れる
			nextPageParam = modalDispOpt.option[keyNameParam] as AppData;
			AppDataDump.DumpData(nextPageParam, null, AppDebug.LogType.Devlop);
		}

		//引数無しの時はtimingChecker.InitModal()の中で「callback = CallBackCalibration;」になる
		timingChecker.InitModal(null, Application.loadedLevelName);
		//テスト用モーダルに遷移する
		timingChecker.ExecSetTiming(nextPage, nextPanel, nextPageParam);
	}
}
