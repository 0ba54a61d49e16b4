using UnityEngine;
/// <summary>
/// Event gacha entry; all parsing is done by the base class.
/// </summary>
public class MstEventGachaData : BaseGachaData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventGachaData(AppData appData) :
        base (appData)
    {
    }
}
