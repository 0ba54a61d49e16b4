/*
 * Holds one character's brooch setup read from AppData: the character's unique id, its count of
 * open brooch frames and the unique ids of the brooches it has equipped. GetMstBroochData resolves
 * those ids to master brooch records through the user's brooch cache and the master brooch table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// キャラ毎のブローチ情報クラス
/// </summary>
public class UserCharaBroochData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appdata">appdata</param>
    public UserCharaBroochData( AppData appdata )
    {
        CharaUniqueId = (string)appdata[ "chara_unique_id" ];
        OpenBroochFrameCount = (int)appdata[ "open_brooch_frame_count" ];
        // Empty tokens are dropped, so "a,,b" gives [a, b] and an empty string gives an empty
        // list, which means empty frames leave no entry.
        SetBroochUniqueIds = ( (string)appdata[ "set_brooch_unique_ids" ] ).Split( ',' ).Where( e => !string.IsNullOrEmpty( e ) ).ToList();
    }

    /// <summary>
    /// キャラユニークID
    /// </summary>
    public string CharaUniqueId { get; private set; }

    /// <summary>
    /// 開放中のブローチ枠数
    /// </summary>
    public int OpenBroochFrameCount { get; private set; }

    /// <summary>
    /// 装備中のブローチユニークIDリスト
    /// </summary>
    public List<string> SetBroochUniqueIds { get; private set; }

    /// <summary>
    /// このキャラに装備しているブローチのマスターデータを取得
    /// </summary>
    /// <returns>ブローチのマスターデータ（空の枠は含まない）</returns>
    public IEnumerable<MstBroochData> GetMstBroochData()
    {
        // Results follow the enumeration order of Cache.user.userBrooch, not equip order, and a
        // unique id that has no entry there is skipped.
        return Cache.user.userBrooch.Where( e => SetBroochUniqueIds.Contains( e.Key ) ).Select( e => e.Value ).Select( e => Cache.mst.Brooch[ e.BroochData.BroochId ] );
    }
}
