/// <summary>
/// ビンゴイベント マスター
/// </summary>
public class MstEventBingoGridData
{
	public AppData appData;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData">AppData.</param>
	public MstEventBingoGridData(AppData appData)
	{
		this.appData = appData;
		// Converted once here, so a missing achievement_type fails in the constructor, unlike the
		// lazy getters.
		this.achievementType = (APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE)System.Enum.ToObject(typeof(APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE), this._achievementType);
	}
	/// <summary> イベントID </summary>
	public int eventId
	{
		get { return (int)appData["event_id"]; }
	}
	/// <summary> ビンゴカードID </summary>
	public int bingoCardId
	{
		get { return (int)appData["card_id"]; }
	}
	/// <summary> セルNo </summary>
	public int gridNo
	{
		get { return (int)appData["grid_no"]; }
	}
	/// <summary> 対象関連クエストマスタID </summary>
	public int eventStageId
	{
		get { return (int)appData["event_stage_id"]; }
	}
	/// <summary> スコアダウン</summary>
	public bool isOverStageDifficulty
	{
		// Only exactly 1 counts; other nonzero values read as false.
		get { return (int)appData["over_stage_difficulty_flg"] == 1; }
	}
	/// <summary> 達成条件種別 </summary>
	private int _achievementType
	{
		get { return (int)appData["achievement_type"]; }
	}
	/// <summary> 達成条件種別（enumに変換してます） </summary>
	public APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE achievementType { get; private set; }
	/// <summary> 達成対象ID </summary>
	public int achievementId
	{
		get { return (int)appData["achievement_id"]; }
	}
	/// <summary> 達成数 </summary>
	public int achievementQuantity
	{
		get { return (int)appData["achievement_quantity"]; }
	}
	/// <summary> 説明文 </summary>
	public string description
	{
		get { return (string)appData["achievement_text"]; }
	}
	/// <summary> クエスト進行難易度マスタIDを使用するか </summary>
	public bool isUseStageData
	{
		get
		{
			// Item collection and NONE need no stage; every other achievement type uses
			// stage_difficulty_id.
			switch (this.achievementType)
			{
				case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM:
				case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.NONE:
					return false;
				default:
					break;
			}
			return true;
		}
	}
	/// <summary> クエスト進行難易度マスタID </summary>
	public APP_DEFINE.EVENT.BINGO_STAGE_DIFFICULTY stageDifficulty
	{
		get
		{
			int id = (int)this.appData["stage_difficulty_id"];
			return (APP_DEFINE.EVENT.BINGO_STAGE_DIFFICULTY)System.Enum.ToObject(typeof(APP_DEFINE.EVENT.BINGO_STAGE_DIFFICULTY), id);
		}
	}
	/// <summary> フルコンボに必要な条件か </summary>
	public bool isMasterCombo
	{
		get
		{
			if (this.achievementType != APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.FULL_COMBO)
			{
				return false;
			}
			// A full-combo cell counts only when achievementId is 1; other ids return false.
			if (this.achievementId != 1)
			{
				return false;
			}
			return true;
		}
	}
	/// <summary> プレイ難易度表記 </summary>
	public APP_DEFINE.LIVE.DIFFICULTY difficultyLabel
	{
		get
		{
			// For game-grade cells stageDifficulty holds the play difficulty; every other type shows
			// NORMAL.
			if (this.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.GAME_GRADE)
			{
				return APP_DEFINE.LIVE.GetDifficulty((int)this.stageDifficulty);
			}

			return APP_DEFINE.LIVE.DIFFICULTY.NORMAL;
		}
	}
	/// <summary> ランク表記 </summary>
	public APP_DEFINE.LIVE.RANK needRank
	{
		get
		{
			if (this.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.GAME_GRADE)
			{
				// Grade numbers run 1 to 5 for SS down to C; e.g. 3 gives A. Any other value, or
				// another type, falls back to D.
				switch (achievementQuantity)
				{
					case 1:
						return APP_DEFINE.LIVE.RANK.SS;
					case 2:
						return APP_DEFINE.LIVE.RANK.S;
					case 3:
						return APP_DEFINE.LIVE.RANK.A;
					case 4:
						return APP_DEFINE.LIVE.RANK.B;
					case 5:
						return APP_DEFINE.LIVE.RANK.C;
					default:
						break;
				}
			}

			return APP_DEFINE.LIVE.RANK.D;
		}
	}
}
