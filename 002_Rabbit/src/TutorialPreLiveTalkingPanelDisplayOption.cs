/*
 * Reads the pre-live talk parameters: stage id, character ids, and the give-up and retry flags.
 * Any key that is missing leaves its default of 0, null or false. The controller uses these values
 * to pick the talk, the deck and the stage.
 */
using System.Collections.Generic;

/// <summary>
/// ストーリー選択_プリライブ会話パネル用表示オプション.
/// </summary>
public class TutorialPreLiveTalkingPanelDisplayOption : PanelDisplayOption
{
    /// <summary>
    /// The raw parameters are kept so the controller can set give_up on them and pass them on for
    /// the return trip.
    /// </summary>
    public AppData param { get; private set; }
    public int stageId;
    public int[] charaIds { get; private set; }
    public bool isGaveUped { get; private set; }
    public bool isRetry { get; private set; }


    /// <summary>
    /// With this constructor param stays null and every field keeps its default.
    /// </summary>
    public TutorialPreLiveTalkingPanelDisplayOption()
    {
        stageId = 0;
        charaIds = null;
        isGaveUped = false;
        isRetry = false;
    }

    /// <summary>
    /// param is not null-checked; ContainsKey is called on it directly.
    /// </summary>
    public TutorialPreLiveTalkingPanelDisplayOption(AppData appData) : base(appData)
    {
        param = appData;
        stageId = 0;
        charaIds = null;
        isGaveUped = false;
        isRetry = false;

        if (param.ContainsKey("stage_id") == true)
        {
            stageId = (int)param["stage_id"];
        }

        if (param.ContainsKey("chara_ids") == true)
        {
            var datas = param["chara_ids"];
            AppDataDump.DumpData(datas);
            // chara_ids may be an array of numbers or a single comma-separated string.
            if (datas.IsArray)
            {
                var list = new List<int>();
                foreach (AppData wkData in datas)
                {
                    list.Add((int)wkData);
                }

                charaIds = list.ToArray();
            }
            else
            {
                // For example "101,102" gives [101, 102]. int.Parse throws on an empty or
                // non-numeric part, such as the trailing entry in "101,".
                string wkIds = (string)datas;
                string[] idList = wkIds.Split(',');

                charaIds = new int[idList.Length];
                for (int i = 0; i < idList.Length; ++i)
                {
                    charaIds[i] = int.Parse(idList[i]);
                }
            }
        }

        if (param.ContainsKey("give_up") == true)
        {
            isGaveUped = (bool)param["give_up"];
        }

        if (param.ContainsKey("retry") == true)
        {
            isRetry = (bool)param["retry"];
        }
    }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.TUTORIAL_PRE_LIVE; }
    }

    public override APP_DEFINE.BGM_ID BgmId
    {
        get	{ return APP_DEFINE.BGM_ID.ADV_DEFAULT; }
    }
}
