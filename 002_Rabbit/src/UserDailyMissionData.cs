/*
 * Wraps one daily mission rank record from AppData. Most properties read appData on each access,
 * while itemIndexList is copied once in the constructor. norma and categoryId fall back to
 * Cache.mst.mstDailyMissionRank when appData does not carry the value.
 */
using System.Collections.Generic;

/// <summary>
/// ユーザーミッション情報
/// </summary>
public class UserDailyMissionData
{
	/// <summary>
	/// -1 means not yet found; while no match exists, the search below runs again on every access.
	/// </summary>
	private int _categoryId = -1;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public UserDailyMissionData( AppData appData )
	{
		this.appData = appData;
		this.itemIndexList = new List<int>();
		if ( this.appData.ContainsKey( "item_index_list" ) == true )
		{
			// Each element is cast to int, giving the reward indices in the order the server sent
			// them.
			foreach ( AppData itemIndexApp in this.appData[ "item_index_list" ] )
			{
				itemIndexList.Add( ( int )itemIndexApp );
			}
		}
	}

	/// <summary>
	/// Appdataの生データ
	/// </summary>
	public AppData appData { get; protected set; }

	/// <summary>
	/// ミッションランクID
	/// </summary>
	public int missionRankId { get { return (int)appData[ "mission_rank_id" ]; } }
	/// <summary>
	/// ミッションのサーバーランク
	/// </summary>
	public int serverRank { get { return ( int )appData[ "server_rank" ]; } }
	/// <summary>
	/// ミッションのプレイヤーランク
	/// </summary>
	public int userRank { get { return ( int )appData[ "user_rank" ]; } }
	/// <summary>
	/// ミッションランクの最高ランク
	/// </summary>
	public int maxRank { get { return ( int )appData[ "max_rank" ]; } }
	/// <summary>
	/// 最終記録時のプレイ回数
	/// </summary>
	public int lastCount { get { return ( int )appData[ "last_count" ]; } }
	/// <summary>
	/// 到達フラグ
	/// </summary>
	public bool isComplete { get { return ( ( int )appData[ "is_complete" ] == 1 ) ? true : false; } }
	/// <summary>
	/// 報酬リスト
	/// </summary>
	public List<int> itemIndexList { get; protected set; }
	/// <summary>
	/// ミッションのノルマ
	/// </summary>
	public int norma
	{
		get
		{
			// Takes a norma sent with the record first, then the master rank's norma, then 0.
			if ( appData.ContainsKey( "norma" ) == true )
				return ( int )appData[ "norma" ];

			if ( Cache.mst.mstDailyMissionRank.ContainsKey( missionRankId ) == true )
				return Cache.mst.mstDailyMissionRank[ missionRankId ].norma;

			return 0;
		}
	}
	/// <summary>
	/// ミッションのカテゴリID
	/// </summary>
	public int categoryId
	{
		get
		{
			if ( _categoryId != -1 ) return _categoryId;

			// The rank is matched on each entry's missionRankId field, not on the dictionary key,
			// and the first match found is cached.
			foreach ( KeyValuePair<int, MstMissionRankData> pair in Cache.mst.mstDailyMissionRank )
			{
				MstMissionRankData missionRankData = pair.Value;
				if ( missionRankId == missionRankData.missionRankId )
				{
					_categoryId = missionRankData.categoryId;
					break;
				}
			}

			return _categoryId;
		}
	}
}
