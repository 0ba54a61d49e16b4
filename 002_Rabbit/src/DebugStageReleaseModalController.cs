/*
 * A debug modal that lists stages and sends the chosen stage id to a test server API.
 * ViewActionPrep fills the popup with one "id.stageName(difficulty)" entry per stage, skipping
 * groups that are absent from the stage group master, and selects the first entry when there is
 * one. OnValueChange keeps the text before the first dot as the stage id. The execute button sends
 * that id as stage_id through AppMgrs.access, and a successful response is only logged.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// DebugStageReleaseModalController
/// 【デバッグメニュー】ステージをリリースする
/// </summary>
public class DebugStageReleaseModalController : ModalController
{
    /// <summary>
    /// ステージ一覧ボタン
    /// </summary>
    [SerializeField]
    private UIScrollablePopupList stageList;

    /// <summary>
    /// 選択したステージのID
    /// </summary>
    private string selectedStageIndex;

    protected override void ViewActionPrep()
    {
        int id = 0;
        string stageName = string.Empty;
        string level = string.Empty;
        stageList.items.Clear();

        foreach (KeyValuePair<int, IDictionary<int, MstStageData>> keyValue in Cache.mst.stage)
        {
            MstStageGroupData stageGroupData;
            // 選曲と同じく、m_stage_groupにないグループ（チュートリアルのステージ）は除く
            if (!Cache.mst.stageGroup.TryGetValue(keyValue.Key, out stageGroupData)) continue;

            stageName = stageGroupData.stageName;

            foreach (KeyValuePair<int, MstStageData> keyValueInner in keyValue.Value)
            {
                int diff = keyValueInner.Value.difficulty_label;
                // difficulty_label is cast to DIFFICULTY to look up its display name; a value
                // missing from DEFFICULTY_NAME throws KeyNotFoundException.
                level = APP_DEFINE.LIVE.DEFFICULTY_NAME[(APP_DEFINE.LIVE.DIFFICULTY)diff];
                id = keyValueInner.Value.stage_id;
                StringBuilder entryText = new StringBuilder();
                entryText.Append(id.ToString());
                entryText.Append(".");
                entryText.Append(stageName);
                entryText.Append(string.Format("({0})", level));
                stageList.items.Add(entryText.ToString());
            }
        }

        if (stageList.items.Count != 0)
        {
            stageList.value = stageList.items[0];
        }

        base.ViewActionPrep();
    }

    /// <summary>
    /// ステージリストを変更した時
    /// </summary>
    public void OnValueChange()
    {
        string text = stageList.value;

        // The id is everything before the first '.', so "12.Name(Hard)" gives "12"; any dots
        // inside the stage name do not matter.
        selectedStageIndex = text.Split('.')[0];
    }

    /// <summary>
    /// 【OK】ボタンを押したとき
    /// </summary>
    public void OnClickExecuteButton()
    {
        // Sends the id that OnValueChange last stored.
        this.ApiAccess(selectedStageIndex);
    }

    private void ApiAccess(string index)
    {
        Dictionary<object, object> sendData = new Dictionary<object, object>();

        // The id is sent as the string cut from the list text, not parsed to a number.
        sendData.Add("stage_id", index);

        ApiAccess api = new ApiAccess("test/stage/index", sendData, OnApiSuccess);

        AppMgrs.access.AccessSet(api);
    }

    /// <summary>
    /// API:成功時の処理
    /// </summary>
    /// <param name="sa"></param>
    /// <param name="data"></param>
    private void OnApiSuccess(ServerAccess sa, AppData data)
    {
        Debug.Log("API Success \"test/stage/index\" ");
    }
}
