/*
 * Wraps one stage master row. Most properties read a column on each access, but the friend and
 * guest gacha points are copied at construction, defaulting to 10 and 5 when their columns are
 * absent. stageKind starts as NORMAL and has a protected setter. IsChallengeData and
 * GetChallengeData look up challenge data in Cache.mst by stage_id: EVENT stages use
 * eventChallengeData, and the normal table is used otherwise. Several property names differ from
 * their columns; the rank getters, for example, read grade columns.
 */
using UnityEngine;

//-----
public class MstStageData {
	//-----
	public MstStageData(AppData appData){
		this.appData = appData;
		this.stageKind = APP_DEFINE.LIVE.STAGE_KIND.NORMAL;

		// The defaults of 10 for friends and 5 for guests are replaced only when the column
		// exists.
		this.friend_gacha_pt = 10;
		this.guest_gacha_pt = 5;
		if (this.appData.ContainsKey("friend_gacha_pt")) {
			this.friend_gacha_pt = (int)this.appData["friend_gacha_pt"];
		}
		if (this.appData.ContainsKey("guest_gacha_pt")) {
			this.guest_gacha_pt = (int)this.appData["guest_gacha_pt"];
		}
	}

	//-----
	public AppData appData {
		get;
		protected set;
	}

	//-----
	virtual public APP_DEFINE.LIVE.STAGE_KIND stageKind {
		 get;
		 protected set;
	}

	public int stage_id {
		get { return (int)appData["stage_id"]; }
	}

	public int	stage_group_id{
		get { return (int)appData["stage_group_id"]; }
	}
	
	public int	difficulty_label{
		get { return (int)appData["difficulty_label"]; }
	}

	public int	difficulty_id{
		get { return (int)appData["difficulty_id"]; }
	}

	public int	fever_score{
		get { return (int)appData["fever_score"]; }
	}

	public int	fever_combo{
		get { return (int)appData["fever_combo"]; }
	}

	public int	rare_fever_score{
		get { return (int)appData["rare_fever_score"]; }
	}

	public int	rare_fever_combo{
		get { return (int)appData["rare_fever_combo"]; }
	}

	public int	base_user_exp{
		get { return (int)appData["base_user_exp"]; }
	}

	public int	base_chara_exp{
		get { return (int)appData["base_chara_exp"]; }
	}

	public int	base_game_coin{
		get { return (int)appData["base_game_coin"]; }
	}

	public int	lost_hp{
		get { return (int)appData["lost_hp"]; }
	}

	/// <summary>
	/// The rank_* properties read the grade_* columns; rank_ss returns grade_ss.
	/// </summary>
	public int	rank_ss{
		get { return (int)appData["grade_ss"]; }
	}
	
	public int	rank_s{
		get { return (int)appData["grade_s"]; }
	}

	public int	rank_a{
		get { return (int)appData["grade_a"]; }
	}

	public int	rank_b{
		get { return (int)appData["grade_b"]; }
	}

	public int	rank_c{
		get { return (int)appData["grade_c"]; }
	}

	public int	drop_rank_ss_item_idc{
		get { return (int)appData["drop_grade_ss_item_id"]; }
	}
	
	public int	drop_rank_s_item_id{
		get { return (int)appData["drop_grade_s_item_id"]; }
	}

	public int	drop_rank_a_item_id{
		get { return (int)appData["drop_grade_a_item_id"]; }
	}
	
	public int	drop_rank_b_item_id{
		get { return (int)appData["drop_grade_b_item_id"]; }
	}

	public int	drop_rank_c_item_id{
		get { return (int)appData["drop_grade_c_item_id"]; }
	}
	
	public int	drop_perfect_item_id{
		get { return (int)appData["drop_perfect_item_id"]; }
	}

	public string	clear_item{
		get { return (string)appData["clear_item"]; }
	}

	public int	unlockId{
		get { return (int)appData["self_unlock_id"]; }
	}
	public string	otherUnlockId{
		get { return (string)appData["other_unlock_id"]; }
	}

	/// <summary>
	/// Virtual with a private setter, so a subclass override supplies its own value instead of
	/// these copies.
	/// </summary>
	virtual public int friend_gacha_pt {
		 get;
		 private set;
	}

	virtual public int guest_gacha_pt {
		get;
		private set;
	}

	public	bool	IsChallengeData{
		get{
			// Only EVENT and NORMAL are checked; any other kind, DAILY_EVENT included, reports
			// false.
			switch (stageKind) {
				case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
					return Cache.mst.eventChallengeData.ContainsKey(stage_id);
				case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
					return Cache.mst.challengeData.ContainsKey(stage_id);
			}
			return false;
		}
	}

	/// <summary>
	/// Every kind other than EVENT, DAILY_EVENT included, is looked up in challengeData; check
	/// IsChallengeData first so that the key is present.
	/// </summary>
	public MstStageChallengeData GetChallengeData(){
		switch(stageKind){
			case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
				return Cache.mst.eventChallengeData[stage_id];
		}
		return Cache.mst.challengeData[stage_id];
	}
}
