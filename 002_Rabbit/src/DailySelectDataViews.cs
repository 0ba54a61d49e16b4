/*
 * Two list-cell views for the daily event. The stage-group view fills in the music name, team name
 * and jacket art from a stage-group master record, and can tween its background to a new colour.
 * The subtitle view only shows one string.
 */
using UnityEngine;

/// <summary>
/// 曲データビュー
/// </summary>
public class DailyEventStageGroupDataView : BaseDataView
{
    public UILabel labelMusicName;
    public UILabel labelTeamName;
    public GameImageView jacketImage;
    public int stageGroupId;
    public TweenColor backGround;

    public void Init(MstDailyEventStageGroupData dailyStageData)
    {
        stageGroupId     = dailyStageData.stage_group_id;
        // The team name is reached through the music master, so both music_id and that music's
        // team_id must have entries in the cached masters.
        int teamId       = Cache.mst.music[dailyStageData.music_id].team_id;
        UtilComponent.SetLabel(this.labelMusicName, dailyStageData.name);
        UtilComponent.SetLabel(this.labelTeamName, Cache.mst.team[teamId].name);

        jacketImage.LoadJacketImage(dailyStageData.music_id);
    }

    public void ChangeColor(Color afterColor)
    {
        // The target colour is set before Begin so that the 0.2-second tween on the background
        // object runs toward afterColor.
        backGround.to = afterColor;
        UITweener.Begin<TweenColor>(backGround.gameObject, 0.2f);
    }
}

//サブタイトルビュー
public class DailyEventSubTitleDataView : BaseDataView
{
    public UILabel labelMusicName;

    public void Init(string subTitleName)
    {
        UtilComponent.SetLabel(this.labelMusicName, subTitleName);
    }

    // セレクト時
    public void OnSelect()
    {

    }
}
