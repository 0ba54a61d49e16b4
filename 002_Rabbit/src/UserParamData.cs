/*
 * Wraps the user's parameter record from the server as an AppData keyed by snake_case names. Each
 * field is exposed as a typed property that is read again on every access. Derived properties
 * combine these fields with master tables in Cache.mst: skill lookups, tutorial state, exp to the
 * next rank and character capacity. HP is the server value plus addedCureHp, a locally added
 * recovery amount that UpdateData resets whenever a new record arrives. CheckHp compares an
 * action's HP cost with that total and opens the matching dialog when HP falls short.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class UserParamData
{
    // 加算される回復したHP
    public int addedCureHp;
    // 最終回復した時間
    public int lastRecoveryTime;

    // アンロックしたいずれかのスタイルのうち未読のスタイルID
    public List<int> unreadCharaStyleIds = new List<int>();
    // 無限大ツアー用の アンロックしたいずれかのスタイルのうち未読のスタイルID
    public List<int> unreadTvCharaStyleIds = new List<int>();
    public int serverGmtOffset { get { return (int)appData["server_gmt_offset"]; } }

    /// <summary>
    /// Leaves appData null, so isActive is false. Only charaMaxCount and isTutorialEnd check for
    /// null; the other getters dereference appData directly.
    /// </summary>
    public UserParamData() { }
    public UserParamData(AppData appData)
    {
        this.appData = appData;
        this.addedCureHp = 0;
    }


    public AppData appData { get; protected set; }

    public bool isActive { get { return appData != null; } }

    public string userId { get { return (string)appData["user_id"]; } }

    public int rank { get { return (int)appData["rank"]; } }

    public int exp { get { return (int)appData["exp"]; } }

    public int hp { get { return (int)appData["hp"]; } }

    public int hpMax { get { return (int)appData["hp_max"]; } }

    public string changeHpDate { get { return (string)appData["change_hp_date"]; } }

    public int gachaPt { get { return (int)appData["gacha_pt"]; } }

    public int gameCoin { get { return (int)appData["game_coin"]; } }

    public int freePaidCoin { get { return (int)appData["free_paid_coin"]; } }

    public int paidCoin { get { return (int)appData["paid_coin"]; } }

    /// <summary>
    /// Both coin kinds added together, e.g. 100 free-paid and 250 paid give 350.
    /// </summary>
    public int paidCoinSum { get { return this.freePaidCoin + this.paidCoin; } }

    public int premiumTicket { get { return (int)appData["premium_ticket"]; } }

    public int sp { get { return (int)appData["sp"]; } }

    public int charaMax { get { return (int)appData["chara_max"]; } }

    public int charaStorageMax { get { return (int)appData["chara_storage_max"]; } }

    public int addCharaMax { get { return (int)appData["add_chara_max"]; } }

    public int materialStorageMax { get { return (int)appData["material_storage_max"]; } }

    public int mainDeckNo { get { return (int)appData["main_deck_no"]; } }

    public string mainCenterCharaUniqueId { get { return (string)appData["main_center_chara_unique_id"]; } }

    public int mainCenterCharaId { get { return (int)appData["main_center_chara_id"]; } }

    public int mainCenterCharaLevel { get { return (int)appData["main_center_chara_lv"]; } }
    public int mainCenterCharaHp { get { return (int)appData["main_center_chara_hp"]; } }
    /// <summary>
    /// Any flag value above 0 counts as secret.
    /// </summary>
    public bool isMainCenterCharaSecret { get { return (int)appData["main_center_chara_secret_flg"] > 0; } }

    /// <summary>
    /// 装着されているブローチのUID取得
    /// </summary>
    public List<string> mainCenterCharaSetBroochUniqueIds { get { return GetMainCenterCharaSetBroochUniqueIds(); } }
    /// <summary>
    /// ObscuredInt from the Anti-Cheat Toolkit keeps the value encoded in memory; each read casts
    /// the raw int again.
    /// </summary>
    public ObscuredInt mainCenterCharaRedValue { get { return (ObscuredInt)(int)appData["main_center_chara_red_value"]; } }

    public ObscuredInt mainCenterCharaGreenValue { get { return (ObscuredInt)(int)appData["main_center_chara_green_value"]; } }

    public ObscuredInt mainCenterCharaBlueValue { get { return (ObscuredInt)(int)appData["main_center_chara_blue_value"]; } }

    public ObscuredInt mainCenterCharaCenterSkillId { get { return (ObscuredInt)(int)appData["main_center_chara_center_skill_id"]; } }

    public ObscuredInt mainCenterCharaCenterSkillLv { get { return (ObscuredInt)(int)appData["main_center_chara_center_skill_lv"]; } }

    public ObscuredInt mainCenterCharaAppealSkillId { get { return (ObscuredInt)(int)appData["main_center_chara_appeal_skill_id"]; } }

    public ObscuredInt mainCenterCharaAppealSkillLv { get { return (ObscuredInt)(int)appData["main_center_chara_appeal_skill_lv"]; } }

    public ObscuredInt mainCenterCharaArousalCount { get { return (ObscuredInt)(int)appData["main_center_chara_arousal_count"]; } }

    public ObscuredInt mainCenterCharaArousalUrCount { get { return (ObscuredInt)(int)appData["main_center_chara_arousal_ur_count"]; } }

    public string favoriteCharaUniqueId { get { return (string)appData["favorite_chara_unique_id"]; } }

    public string nickname { get { return (string)appData["nickname"]; } }

    public string storyName { get { return (string)appData["story_name"]; } }

    public int pinsId { get { return (int)appData["pins_id"]; } }

    public int tutorialStep { get { return (int)appData["tutorial_step"]; } }

    public int userStep { get { return (int)appData["user_step"]; } }

    public string comment { get { return (string)appData["comment"]; } }

    public string birthday { get { return (string)appData["birthday"]; } }

    public string myInviteCode { get { return (string)appData["my_invite_code"]; } }

    /// <summary>
    /// Stored as int in the record and widened to long here.
    /// </summary>
    public long inviteUserId { get { return (int)appData["invite_user_id"]; } }

    public string inviteCode { get { return (string)appData["invite_code"]; } }

    public string account_id { get { return (string)appData["account_id"]; } }

    public int debugFlg { get { return (int)appData["debug_flg"]; } }

    public int accessType { get { return (int)appData["access_type"]; } }

    public int status { get { return (int)appData["status"]; } }

    public string userAgent { get { return (string)appData["user_agent"]; } }

    public int delFlg { get { return (int)appData["del_flg"]; } }

    public string createDate { get { return (string)appData["create_date"]; } }

    public string updateDate { get { return (string)appData["update_date"]; } }

    public string systemUpdateDate { get { return (string)appData["system_update_date"]; } }

    //マスタからとってくるようにした
    public MstSkillData mainCenterCharaCenterSkill
    {
        get { return GetSkillData((int)mainCenterCharaCenterSkillId, (int)mainCenterCharaCenterSkillLv); }
    }

    public MstSkillData mainCenterCharaApealSkill
    {
        get { return GetSkillData((int)mainCenterCharaAppealSkillId, (int)mainCenterCharaAppealSkillLv); }
    }

    /// <summary>
    /// Only the skill id is checked; the level is indexed directly into that skill's table. An
    /// unknown id returns null.
    /// </summary>
    private MstSkillData GetSkillData(int skillId, int skillLv = 1)
    {
        if (Cache.mst.skill.ContainsKey(skillId))
        {
            return Cache.mst.skill[skillId][skillLv];
        }

        return null;
    }

    /// <summary>
    /// 所持できるキャラのMax数
    /// </summary>
    public int charaMaxCount
    {
        get
        {
            // Capacity is the base maximum plus any added slots, e.g. 100 + 20 = 120. It is 0
            // while no record is loaded.
            if (appData == null) return 0;
            return charaMax + addCharaMax;
        }
    }

    /// <summary>
    /// チュートリアルのステップがすでに終わっているか
    /// [true:チュートリアル終了済み(減らない)、false:チュートリアル中]
    /// </summary>
    public bool isTutorialEnd
    {
        get
        {
            // No record counts as finished. An unavailable master database counts as unfinished. A
            // step missing from the tutorial master counts as finished. Otherwise the master row
            // decides.
            if (appData == null) return true;

            // サーバーIDで再度マスタをとりなおしたためマスタが取得できるまでボタンの制御ができない
            if (!MasterSqlite.Instance.IsEnable)
            {
                return false;
            }

            if (!Cache.mst.tutorial.ContainsKey(tutorialStep)) return true;
            return Cache.mst.tutorial[tutorialStep].isTutorialEnd;
        }
    }

    /// <summary>
    /// 最後のチュートリアルステップ情報を取得
    /// </summary>
    public MstTutorialData tutorialData
    {
        get
        {
            // Fallback order: the step's own row, then the last step's row for ids past
            // LAST_STEP_ID, then the first step's row for any other unknown id.
            if (Cache.mst.tutorial.ContainsKey(tutorialStep))
            {
                return Cache.mst.tutorial[tutorialStep];
            }
            if (tutorialStep > APP_DEFINE.TUTORIAL.LAST_STEP_ID)
            {
                return Cache.mst.tutorial[APP_DEFINE.TUTORIAL.LAST_STEP_ID];
            }

            return Cache.mst.tutorial[APP_DEFINE.TUTORIAL.FIRST_STEP_ID];
        }
    }

    /// <summary>
    /// 次のランクまでの経験値
    /// </summary>
    public int nextExp
    {
        get
        {
            // Rank 10 with 4200 exp, where rank 11 needs 5000, gives 800. The top rank, which has
            // no next row, gives -1.
            if (Cache.mst.userRank.ContainsKey(rank + 1))
            {
                int nextRankExp = Cache.mst.userRank[rank + 1].exp;

                return nextRankExp - exp;
            }
            // 次の情報なし
            return -1;
        }
    }

    /// <summary>
    /// 現在のHP数を取得
    /// </summary>
    public int currentHp
    {
        get
        {
            // ヘルプから登録して、このタイミング以外で最大値になっていたら反映されてないデータ
            if(MusicInterface.Instance.isSampleMode && this.hp >= this.hpMax && 0 < this.addedCureHp)
            {
                this.addedCureHp = 0;
            }
            return this.hp + this.addedCureHp;
        }
    }

    /// <summary>
    /// 最大HPかどうか
    /// </summary>
    public bool isMaxHp
    {
        get { return (this.currentHp >= this.hpMax); }
    }

    public void UpdateData(AppData appData)
    {
        this.appData = appData;

        // Registers the user id with SmartBeat each time the record is replaced.
        SmartBeat.SmartBeat.setUserId(this.userId);

        Cache.kvsUser.myInviteCode = (string)appData["my_invite_code"];

        // Locally added recovery is discarded along with the old record.
        this.addedCureHp = 0;
    }

    public List<string> GetMainCenterCharaSetBroochUniqueIds()
    {
        var mainCenterCharaSetBroochUniqueIds = new List<string>();
        // The ids arrive as one comma-separated string with empty entries dropped, e.g. "a,,b,"
        // gives ["a", "b"]. A missing or empty value gives an empty list, and each call builds a
        // new list.
        if (appData.ContainsKey("main_center_chara_set_brooch_unique_ids") && !string.IsNullOrEmpty((string)appData["main_center_chara_set_brooch_unique_ids"]))
        {
            mainCenterCharaSetBroochUniqueIds = ((string)appData["main_center_chara_set_brooch_unique_ids"]).Split(',').Where(e => !string.IsNullOrEmpty(e)).ToList();
        }

        return mainCenterCharaSetBroochUniqueIds;
    }

    public bool CheckHp(int cost, System.Action completeAction = null)
    {
        bool isRet = true;
        // Returns true only when cost fits current HP. For example, with hpMax 50 and current HP
        // 30, cost 60 shows the max-life message, cost 40 opens the recovery item dialog with
        // completeAction, and cost 30 passes. Reading currentHp here can also reset addedCureHp in
        // sample mode.
        if (cost > hpMax)
        {
            isRet = false;
            // HP最大値より大きいならHPが足りなくても回復アイテム画面は出さない
            DialogManager.Show<MessageDialogController>(false).SetMessage(MST_MESSAGE.LIVE.NOT_ENOUGH_MAX_LIFE, 0);
        }
        else if (cost > currentHp)
        {
            isRet = false;
            CureItemShowDialogController dialog = DialogManager.Show<CureItemShowDialogController>(false).SetData(cost) as CureItemShowDialogController;
            dialog.completeAction = completeAction;
        }
        return isRet;
    }
}
