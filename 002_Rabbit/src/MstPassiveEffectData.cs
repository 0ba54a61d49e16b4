/// <summary>
/// Values are fixed at construction, with one effect value per unit type: shout, beat and melody.
/// </summary>
public class MstPassiveEffectData
{
    /// <summary>
    /// パッシブエフェクトID
    /// </summary>
    public readonly int PassiveEffectId;

    /// <summary>
    /// シャウトユニットパッシブ効果値
    /// </summary>
    public readonly int UnitUpStatusShout;

    /// <summary>
    /// ビートユニットパッシブ効果値
    /// </summary>
    public readonly int UnitUpStatusBeat;

    /// <summary>
    /// メロディユニットパッシブ効果値
    /// </summary>
    public readonly int UnitUpStatusMelody;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">MstPassiveEffectデータ</param>
    public MstPassiveEffectData(AppData appData)
    {
        this.PassiveEffectId = (int)appData["passive_effect_id"];
        this.UnitUpStatusShout = (int)appData["unit_up_status_shout"];
        this.UnitUpStatusBeat = (int)appData["unit_up_status_beat"];
        this.UnitUpStatusMelody = (int)appData["unit_up_status_melody"];
    }
}
