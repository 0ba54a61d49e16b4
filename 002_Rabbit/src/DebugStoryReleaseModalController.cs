/*
 * Debug modal that lists every scenario story and sends the selected story's ID to a test API.
 * Before drawing, it fills the popup list with one labelled entry per story, built from the story,
 * chapter and part masters, and selects the first entry. Changing the list value updates the
 * selected ID, the execute button sends it, and success only writes a log line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// ストーリーの常時開放
/// </summary>
public class DebugStoryReleaseModalController : ModalController
{
	/// <summary>
	/// UI：ストーリー一覧
	/// </summary>
	[SerializeField]
	private UIScrollablePopupList storyList;

	/// <summary>
	/// ストーリー一覧のID
	/// </summary>
	private string selectedStoryIndex;
	
	protected override void ViewActionPrep()
	{
		var scenarioStoryDic = Cache.mst.scenarioStory;
		
		//ストーリーIDで昇順にソートずみなので、そのまま格納
		storyList.items.Clear();
		foreach (var scenarioStory in scenarioStoryDic)
		{
			var mst = scenarioStory.Value;
			var chapterId = mst.chapterId;
			var partId = Cache.mst.scenarioChapter[chapterId].partId;

			var chapterNo = Cache.mst.scenarioChapter[chapterId].chapterNo;
			var storyNo = mst.storyNo;

			//アイドルシリーズ
			var partName = Cache.mst.scenarioPart[partId].partName;

			//リストに追加する文言
			var strBuilder = new StringBuilder();
			// Each entry starts with the story ID and a dot, which the first selection and
			// OnValueChange split on to get the ID back; "12.[...]name" yields "12".
			strBuilder.AppendFormat("{0}.", mst.storyId);//ID＋'.'
			strBuilder.AppendFormat("[{0} {1}章 {2}話]", partName, chapterNo.ToString(), storyNo.ToString());
			strBuilder.Append(mst.storyName);

			storyList.items.Add(strBuilder.ToString());
		}

		// With an empty story master the list stays empty and selectedStoryIndex stays unset.
		if (storyList.items.Count != 0)
		{
			storyList.value = storyList.items[0];

			//'.'で分割して、'.'より前をストーリーのIDにする
			selectedStoryIndex = storyList.items[0].Split('.')[0];
		}
		
		base.ViewActionPrep();
	}

	/// <summary>
	/// リストの値の変更
	/// </summary>
	public void OnValueChange()
	{
		string textItem = storyList.value;

		//'.'で分割して、'.'より前をストーリーのIDにする
		selectedStoryIndex = textItem.Split('.')[0];
	}

	/// <summary>
	/// 実行ボタン
	/// </summary>
	public void OnClickExecuteButton()
	{
		this.ApiAccess();
	}

	/// <summary>
	/// API起動
	/// </summary>
	private void ApiAccess()
	{
		// The ID is sent as the string cut from the list entry.
		IDictionary<object, object> dic = new Dictionary<object, object>(){
			{"story_id", selectedStoryIndex}
		};

		var param = new ApiAccess("test/story/index", dic, OnApiSuccess);
		AppMgrs.access.AccessSet(param, loaderType: APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// API成功時
	/// </summary>
	/// <param name="sa">Sa.</param>
	/// <param name="data">Data.</param>
	private void OnApiSuccess(ServerAccess sa, AppData data)
	{
		Debug.Log("API Success \"test/story/index\" ");
	}
}
