/// <summary>
/// ブローチ情報クラス
/// </summary>
public class UserBroochData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appdata">appdata</param>
    public UserBroochData( AppData appdata )
    {
        // When the key is absent, BroochUniqueId stays null, and ConvertToAppData writes that null
        // back out.
        if( appdata.ContainsKey( "brooch_unique_id" ) )
            BroochUniqueId = (string)appdata[ "brooch_unique_id" ];

        // The same record is handed whole to BroochApiData, which reads the brooch's own fields
        // from it.
        BroochData = new BroochApiData( appdata );
    }

    /// <summary>
    /// ブローチユニークID
    /// </summary>
    public string BroochUniqueId { get; private set; }

    /// <summary>
    /// ブローチ情報
    /// </summary>
    public BroochApiData BroochData { get; private set; }

    /// <summary>
    /// 型をAppDataに変換する
    /// </summary>
    /// <returns>変換結果</returns>
    public AppData ConvertToAppData()
    {
        // Writes the same keys the constructor reads, with the lock status cast back to int, so
        // the result can be fed to a new UserBroochData.
        var appData = new TreeData();
        appData[ "brooch_unique_id" ] = BroochUniqueId;
        appData[ "brooch_id" ] = BroochData.BroochId;
        appData[ "equip_lock_status" ] = (int)BroochData.EquipLockStatus;
        appData[ "brooch_skill_lv" ] = BroochData.BroochSkillLv;
        appData[ "brooch_skill_exp" ] = BroochData.BroochSkillExp;
        return appData;
    }
}
