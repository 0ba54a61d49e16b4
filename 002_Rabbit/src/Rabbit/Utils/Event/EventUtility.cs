/*
 * Sends the player to a story by its id. An id missing from the scenario story master is logged
 * and ignored. A positive eventId opens the event adventure story page. Any other value opens the
 * story page with a back stack of chapter select and story select panels.
 */
using System.Collections.Generic;
using Rabbit.Event;

namespace Rabbit.Utils.Event
{
    public static class EventUtility
    {
        /// <summary>
        /// 渡されたストーリーIDのストーリーへ遷移
        /// </summary>
        /// <param name="storyId"></param>
        /// <param name="eventId"></param>
        public static void MoveToEventStory(int storyId, int eventId)
        {
            //ストーリーなし
            if (!Cache.mst.scenarioStory.ContainsKey(storyId))
            {
                AppDebug.LogError("storyId:" + storyId + " がm_scenario_storyにありません");
                return;
            }

            // 冒険場からランダム抽選で冒険場ストーリーへ遷移する処理の場合
            if (0 < eventId)
            {
                // The story is stored in the shared selection cache before the music stops and the
                // page changes.
                Cache.storySelectData.SetScenarioData(Cache.mst.scenarioStory[storyId]);

                AppMgrs.audio.StopMusic();
                AppMgrs.scene.Next(new EventStoryAdventurePanelDisplayOption(eventId), false);
            }
            else
            {
                var panelDisplayOptionList = new List<PanelDisplayOption>();

                //ストーリー情報
                MstScenarioStoryData storyData = Cache.mst.scenarioStory[storyId];
                //ストーリー表示
                var storyPageDisplayOption = new StoryPageDisplayOption();

                // part_idを元に、遷移先の
                // パネルは「プロのみチャプター選択（章選択）」と「プロのみストーリー選択（話選択）」
                var parameter = TreeData.Map;
                parameter["part_id"] = storyData.partData.partId;
                var pdoChapter = new ChapterSelectPanelDisplayOption(parameter);
                panelDisplayOptionList.Add(pdoChapter);
                // 「プロのみチャプター選択（章選択）」に行った時に
                // 一つ記録が増えるので、同じIDを入れておき、戻るときはまず同じIDを戻ります
                panelDisplayOptionList.Add(pdoChapter);

                //ストーリー選択表示
                var storyPanelParameter = TreeData.Map;
                // The story list gets the target story id, just as the chapter list got its
                // part_id.
                storyPanelParameter["story_id"] = storyId;
                var pdoStory = new StorySelectPanelDisplayOption(storyPanelParameter);
                panelDisplayOptionList.Add(pdoStory);


                AppMgrs.audio.StopMusic();
                // The options are passed in order: chapter select twice, then story select. Music
                // is stopped before the page change, as on the adventure path.
                AppMgrs.scene.NextMulti(storyPageDisplayOption, panelDisplayOptionList.ToArray(), true);
            }
        }
    }
}
