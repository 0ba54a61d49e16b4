using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// mst title data
/// </summary>
public class MstTitleData
{
    // voice id の List にパースされた状態で保持しておく
    private List<int> _voiceIdList = null;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData">application data.</param>
	public MstTitleData(AppData appData)
    {
		id = (int)appData[ "id" ];
		displayStepId = (string)appData[ "display_step_id" ];
		normalTitleId = (int)appData[ "normal_image_id" ];
		eventlTitleId = (int)appData[ "event_image_id" ];
		eventDisplayStartDate = (DateTime)appData[ "event_display_start_date" ];
		eventDisplayEndDate = (DateTime)appData[ "event_display_end_date" ];

		// voice_ids is optional; without it voiceIds stays null and voiceIdList returns null.
		if (appData.ContainsKey("voice_ids"))
		{
			voiceIds = (string)appData["voice_ids"];
		}
	}


	/// <summary>
	/// ID
	/// </summary>
	public int id { get; private set; }

	/// <summary>
	/// 表示条件ステップID（ｶﾝﾏ区切りで複数指定可能）
	/// </summary>
	public string displayStepId { get; private set; }

	/// <summary>
	/// 通常時の差し替え先タイトルイメージID
    /// 0の場合はデフォルトのタイトルイメージを使用させる
	/// </summary>
	public int normalTitleId { get; private set; }

	/// <summary>
	/// イベント時の差し替え先タイトルイメージID
    /// 0の場合は通常時イメージを使用させる
	/// </summary>
	public int eventlTitleId { get; private set; }

	/// <summary>
	/// イベント表示開始日時
	/// </summary>
	public DateTime eventDisplayStartDate { get; private set; }

	/// <summary>
	/// イベント表示終了日時
	/// </summary>
	public DateTime eventDisplayEndDate { get; private set; }

	/// <summary>
	/// 過去のVoiceIDリスト
	/// </summary>
	public string voiceIds { get; private set; }

	/// <summary>
	/// 過去のVoiceIDリスト
	/// </summary>
	public List<int> voiceIdList
	{
		get
		{
			if (voiceIds == null)
            {
				return null;
			}

			// データはカンマ区切りで管理されているので分解してListで返す
			string[] voiceIdArray = voiceIds.Split(',');

			// A new list is parsed on every read, so callers that cache the result avoid repeated
			// parsing.
			_voiceIdList = new List<int>();
			foreach (string val in voiceIdArray)
			{
				_voiceIdList.Add(int.Parse(val));
			}

			return _voiceIdList;
		}
	}

	/// <summary>
	/// このタイトルデータが表示可能かどうか
	/// </summary>
	/// <returns> true:表示可能、false:表示不可</returns>.
	public bool isDisplay
	{
		get
		{
			// With no user parameters loaded the title is never shown.
			if(Cache.user.param == null)
            {
				return false;
			}

			// ステップIDリストを表示条件にチェックして
			var stepIds = displayStepId.Split(',');
			// Every listed step must be opened; "3,5" needs both 3 and 5. A blank entry makes
			// int.Parse throw.
			return stepIds.Select(int.Parse).All(Cache.user.IsOpenedStep);
		}
	}

	/// <summary>
	/// 未開示ステップのベースデータから表示可否フラグを判定してbool値を返却する
	/// </summary>
	public bool IsDisplay(List<int> userOpenStep)
	{
		var stepIds = displayStepId.Split(',');
		// Same rule as isDisplay, checked against a given step list instead of the cached user.
		return stepIds.Select(int.Parse).All(userOpenStep.Contains);
	}

	/// <summary>
	/// 最終的なTitleImageIdを返す
	/// </summary>
	/// <returns></returns>
	public int GetDisplayTitleId()
	{
		// ｲﾍﾞﾝﾄ中で、ｲﾍﾞﾝﾄ用TitleImageIdが指定されている場合はそちらを利用する
		if (isEventTitleView && eventlTitleId != 0)
		{
			return eventlTitleId;
		}
		return normalTitleId;
	}

	/// <summary>
	/// イベント中に表示するタイトルの場合 true
	/// </summary>
	/// <returns></returns>
	public bool isEventTitleView
	{
		get
		{
			return AppDateTime.IsWithIn(this.eventDisplayStartDate, this.eventDisplayEndDate);
		}
	}
}
