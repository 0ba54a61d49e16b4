/*
 * Maps one pickup row and, at construction, expands its comma-separated id columns into
 * collections. Each listed character id is matched against the cached scout and scout-character
 * tables to find the scout-character record to show. Normal and secret entries are matched
 * separately, and ids that find no match are left out. The cached scout and scout-character tables
 * must therefore be loaded before any pickup row is built.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// マスタデータスカウトピックアップに関するデータクラス
/// </summary>
public class MstScoutPickUpData{

	public int scoutPickUpId{ get; private set; }
	public string pickUpAdminName{ get; private set; }
	public string pickUpGameName{ get; private set; }
	public string scoutPickUpCharaIds{ get; private set; }
	public int discountType{ get; private set; }
	public int discount{ get; private set; }
	public int sortNo{ get; private set; }
	public DateTime startDate{ get; private set; }
	public DateTime endDate{ get; private set; }
	public string nextScoutPickUpIds{ get; private set; }
	public string createDate{ get; private set; }
	public string updateDate{ get; private set; }

	/// <summary>ピックアップ対象のキャラクタIdをまとめておいておく辞書</summary>
	public IDictionary<int, int> scoutPickUpCharaIdsDict = new Dictionary<int, int>();
	/// <summary>ピックアップ対象のシークレットキャラクタIdをまとめておいておく辞書</summary>
	public IDictionary<int, int> scoutPickUpSecretCharaIdsDict = new Dictionary<int, int>();
	/// <summary>次のスカウトピックアップIDのリストをまとめておいておくリスト</summary>
	public List<int> nextScoutPickUpIdsList = new List<int>();

	/// <summary>
	/// スカウトデータ
	/// </summary>
	/// <param name="appData">App data.</param>
	public MstScoutPickUpData(AppData appData)
	{
		scoutPickUpId = (int)appData ["scout_pickup_id"];
		pickUpAdminName = (string)appData ["pickup_admin_name"];
		pickUpGameName = (string)appData ["pickup_game_name"];
		scoutPickUpCharaIds = (string)appData ["scout_pickup_chara_ids"];
		discountType = (int)appData ["discount_type"];
		discount = (int)appData ["discount"];
		sortNo = (int)appData ["sort_no"];
		startDate = (DateTime)appData ["start_date"];
		endDate = (DateTime)appData ["end_date"];
		nextScoutPickUpIds = (string)appData ["next_scout_pickup_ids"];

		// Ids are split on commas and parsed with int.Parse, so a blank or non-numeric item
		// throws. Ids that resolve to 0 are skipped, and a repeated id that resolves both times
		// throws on Add.
		if(!string.IsNullOrEmpty(scoutPickUpCharaIds)){
			string[] strList = scoutPickUpCharaIds.Split(',');
			foreach(string charaId in strList){
				int charaIdInt = int.Parse(charaId);
				int scoutCharaID = SearchScoutCharaId(charaIdInt, false);
				
				if(scoutCharaID != 0){
					scoutPickUpCharaIdsDict.Add(charaIdInt, scoutCharaID);
				}
			}
		}

		// Secret ids follow the same rules but match only scout-character entries marked secret.
		string secretCharaIds = (string)appData ["scout_pickup_secret_chara_ids"];
		if(!string.IsNullOrEmpty(secretCharaIds)){
			string[] strList = secretCharaIds.Split(',');
			foreach(string charaId in strList){
				int charaIdInt = int.Parse(charaId);
				int scoutCharaID = SearchScoutCharaId(charaIdInt, true);
				if(scoutCharaID != 0){
					scoutPickUpSecretCharaIdsDict.Add(charaIdInt, scoutCharaID);
				}
			}
		}

		// Next pickup ids are kept in listed order without any lookup, and duplicates are kept.
		if(!string.IsNullOrEmpty(nextScoutPickUpIds)){
			string[] strList = nextScoutPickUpIds.Split(',');
			foreach(string nextScoutPickIdString in strList){
				int nextScoutPickIdInt = int.Parse(nextScoutPickIdString);
				nextScoutPickUpIdsList.Add(nextScoutPickIdInt);
			}
		}
	}

	/// <summary>
	/// シークレットを含む情報が表示中か確認
	/// </summary>
	/// <returns></returns>
	public bool isHoldingPickUp(){
		return AppDateTime.IsWithIn(startDate, endDate);
	}

	/// <summary>
	/// このピックアップで表示すべき中身のscoutIdを確認して、存在すれば返す
	/// </summary>
	/// <returns>The scout pick up contents scout identifier.</returns>
	/// <param name="charaId">Chara identifier.</param>
	/// <param name="isSecret">If set to <c>true</c> is secret.</param>
	private int  SearchScoutCharaId(int charaId, bool isSecret){
		// Only the scout whose period and this pickup's period satisfy AppDateTime.IsInclude is
		// used. When several qualify, the first one in the cache's enumeration order wins.
		int scoutId = 0;
		// まず開催期間が重なるscoutを探す(scout)
		foreach(KeyValuePair<int, MstScoutData> item in Cache.mst.scoutData){
			if(AppDateTime.IsInclude(item.Value.startDate, startDate, item.Value.endDate, endDate)){
				scoutId = item.Value.scoutId;
				break;
			}
		}

		// scoutの中身を見て目的のレコードを探す(scout_chara)
		int scoutCharaId = 0;
		// When no scout matched, scoutId is 0, and unless the table holds that key, the
		// missing-scout error is logged.
		if(Cache.mst.scoutChara.ContainsKey(scoutId)){
			foreach(KeyValuePair<int, MstScoutCharaData> item in Cache.mst.scoutChara[scoutId]){
				// A record matches on character id, on secret flag, and on its display window
				// against the pickup's dates. 0 is returned when none matches, and the constructor
				// treats that as not found.
				if(	(item.Value.charaId == charaId)
					&& (item.Value.isSecret == isSecret)
					&& AppDateTime.IsInclude(item.Value.displayStartDate, startDate, item.Value.displayEndDate, endDate)
				){
					scoutCharaId = item.Value.scoutCharaId;
					break;
				}

			}
		}else{
			if(scoutId == 0){
				AppDebug.LogError("m_scout_pickupを内包するm_scoutがありません。scout_pickup_id:" + scoutPickUpId);
			}else{
				AppDebug.LogError("scoutCharaに以下のscout_idのレコードがありません。scout_id:" + scoutId);
			}
		}
		return scoutCharaId;
	}
}
