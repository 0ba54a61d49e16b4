/*
 * Options for the story-select panel, built with no data, with a list of readable chapter numbers,
 * or from AppData. The AppData constructor requires "story_id". As a side effect, before the
 * option is returned, it writes that story's part, chapter and chapter image name into
 * Cache.storySelectData.
 */
using System;
using System.Collections.Generic;

public class StorySelectPanelDisplayOption : PanelDisplayOption
{
    /// <summary>
    /// Only the list constructor sets this; the other constructors leave it null.
    /// </summary>
    public readonly List<int> ReadableChapterNumbers;

    public StorySelectPanelDisplayOption()
    {
    }

    public StorySelectPanelDisplayOption(List<int> readableChapters)
    {
        ReadableChapterNumbers = readableChapters;
    }

    public StorySelectPanelDisplayOption(AppData param) : base(param)
    {
        if (param.ContainsKey("story_id"))
        {
            var storyId = (int)param["story_id"];
            // Throws if the story id is not in the scenario story master; the part is looked up
            // again in the part master by the story's part id.
            var masterScenarioStory = Cache.mst.scenarioStory[storyId];

            Cache.storySelectData.mPart = Cache.mst.scenarioPart[masterScenarioStory.partData.partId];
            Cache.storySelectData.mChapter = masterScenarioStory.chapterData;
            Cache.storySelectData.chapterImageName = masterScenarioStory.chapterData.chapterImageName;
        }
        else
        {
            // Without "story_id" the option cannot be built at all.
            throw new Exception();
        }
    }

    #region デフォルト項目

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get
        {
            return APP_DEFINE.PANEL_ID.STORY_SELECT;
        }
    }

    public override string Title
    {
        get
        {
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
        }
    }

    // ×ボタンを押した際の動作。falseならインタラクション無効。
    // ※バックボタンでの動作を無効にしているわけではないので注意。
    public override bool IsClosable
    {
        get
        {
            return true;
        }
    }

    // 戻るボタンの表示制御
    public override bool ActiveBackButton
    {
        get
        {
            return false;
        }
    }

    #endregion デフォルト項目
}
