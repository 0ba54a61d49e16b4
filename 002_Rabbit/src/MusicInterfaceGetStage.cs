/*
 * Copies stage-specific settings from stage group and stage master data into an OtoStageConf, then
 * loads the background and the skill icon prefabs one after the other before calling back. The
 * order is fixed: the synchronous fields come first, then the background from a bundle or from
 * Resources, then GetSkillIcon, and GetSkillPrefab runs the callback. The config and callback are
 * kept in fields for the load handlers, so one instance should serve one request at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicInterfaceGetStage
{

    private OtoStageConf conf;
    private System.Action<OtoStageConf> callback;
    public void GetStageData(System.Action<OtoStageConf> callback, OtoStageConf conf, MstStageGroupData stageGroup, MstStageData stage, MstMusicData music)
    {
        this.conf = conf;
        this.callback = callback;

        //差分取得：ステージグループマスタ---------------------------------------------
        //譜面トラック
        this.conf.TrackNumber = stage.difficulty_label;
        //レアフィーバー映像名

        //通常フィーバー映像名
        this.conf.bestFeverMovieName = string.Empty;
        // Both movie names start empty so that values from a previous stage never remain.
        this.conf.normalFeverMovieName = string.Empty;

        // Paths become CRI_USM resource paths only when the master value is non-empty.
        if (!string.IsNullOrEmpty(stageGroup.rare_fever_movie_path))
        {
            this.conf.bestFeverMovieName = APP_DEFINE.FILE.GetFilePath(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM, stageGroup.rare_fever_movie_path, true);
        }
        if (!string.IsNullOrEmpty(stageGroup.fever_movie_path))
        {
            this.conf.normalFeverMovieName = APP_DEFINE.FILE.GetFilePath(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM, stageGroup.fever_movie_path, true);
        }

        // Without a normal fever movie, movie playback is switched off; when the name is set,
        // isPlayMovie keeps its current value.
        if (string.IsNullOrEmpty(this.conf.normalFeverMovieName))
        {
            this.conf.isPlayMovie = false;
        }
        //レアフィーバー映像名が無かったらデフォルトを入れる
        if (string.IsNullOrEmpty(this.conf.bestFeverMovieName))
        {
            // The rare movie falls back to the normal one; if both are empty, both stay empty.
            this.conf.bestFeverMovieName = this.conf.normalFeverMovieName;
        }

        //ランク用ノルマ
        this.conf.needScoreSS = stage.rank_ss;
        this.conf.needScoreS = stage.rank_s;
        this.conf.needScoreA = stage.rank_a;
        this.conf.needScoreB = stage.rank_b;
        this.conf.needScoreC = stage.rank_c;

        AppDebug.Log("---------------------------backGroundId=" + stageGroup.backGroundId);
        // A background id above zero selects a bundle and a prefab whose names are formatted from
        // that id. Zero or below uses the built-in prefab from Resources.
        if (stageGroup.backGroundId > 0)
        {
            string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MUSIC_BACKGROUND, stageGroup.backGroundId);
            string prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_MUSIC_BACKGROUND, stageGroup.backGroundId);
            AppMgrs.assettBndle.LoadPrefab(bundleName, prefabName, GetPrefab);
        }
        else
        {
            this.conf.CharLayout.BackGround = (GameObject)Resources.Load("OtoItems/Objects/StageProttype_Main");

            // Both branches continue to GetSkillIcon; in the Resources case this happens
            // synchronously.
            GetSkillIcon();
        }

    }

    void GetPrefab(GameObject backObj)
    {
        conf.CharLayout.BackGround = backObj;

        GetSkillIcon();
    }

    /// <summary>
    /// The nine names must match the cases in GetSkillPrefab; a name added here without a case is
    /// loaded but ignored.
    /// </summary>
    void GetSkillIcon()
    {
        // 取得するアイテムのアセットバンドル名
        string bundleName = "music/skill_icons";

        // 取得するアイテムの名前を配列に格納
        string[] assetNames = new string[] {
                                            "comboContinueSkillIcon",
                                            "judgeNarrowSkillIcon",
                                            "judgeUpSkillIcon",
                                            "judgeWideSkillIcon",
                                            "judgeWideAndScoreDownSkillIcon",
                                            "scoreUpSkillIcon",
                                            "voltageUpSkillIcon",
                                            "FullComboBonus",
                                            "PerfectComboBonus"
        };

        // アセットバンドルから一括ダウンロードを開始する
        AppMgrs.assettBndle.LoadPrefabs(bundleName, assetNames, GetSkillPrefab);
    }
    void GetSkillPrefab( Dictionary<string, GameObject> getPrefabDict )
    {
        foreach( KeyValuePair<string, GameObject> chip in getPrefabDict)
        {
            AppDebug.Log("Load:"+chip.Key+":"+(chip.Value != null));
            // A missing prefab leaves the matching conf field with its previous value.
            if (chip.Value == null)
            {
                continue;
            }
            switch (chip.Key)
            {
                case "comboContinueSkillIcon":
                    conf.comboContinueSkillIcon = chip.Value.GetComponent<OtoSkillIcon>();
                    break;
                case "judgeNarrowSkillIcon":
                    conf.judgeNarrowSkillIcon = chip.Value.GetComponent<OtoSkillIcon>();
                    break;
                case "judgeUpSkillIcon":
                    conf.judgeUpSkillIcon = chip.Value.GetComponent<OtoSkillIcon>();
                    break;
                case "judgeWideSkillIcon":
                    conf.judgeWideSkillIcon = chip.Value.GetComponent<OtoSkillIcon>();
                    break;
                case "judgeWideAndScoreDownSkillIcon":
                    conf.judgeWideAndScoreDownSkillIcon = chip.Value.GetComponent<OtoSkillIcon>();
                    break;
                case "scoreUpSkillIcon":
                    conf.scoreUpSkillIcon = chip.Value.GetComponent<OtoSkillIcon>();
                    break;
                case "voltageUpSkillIcon":
                    conf.voltageUpSkillIcon = chip.Value.GetComponent<OtoSkillIcon>();
                    break;
                // The two bonus prefabs carry OtoResultSkillEffect rather than OtoSkillIcon.
                case "FullComboBonus":
                    conf.fullComboSkillEffectAnimator = chip.Value.GetComponent<OtoResultSkillEffect>();
                    break;
                case "PerfectComboBonus":
                    conf.perfectComboSkillEffectAnimator = chip.Value.GetComponent<OtoResultSkillEffect>();
                    break;
            }
        }
        // The callback is invoked without a null check.
        callback(conf);
    }
}
