using System.Collections.Generic;

/// <summary>
/// ピンズマスタデータ
/// </summary>
public class MstPinsData
{
    /// <summary>
    /// JSON展開したデータ
    /// </summary>
    public AppData appData { get; protected set; }

    /// <summary>
    /// ピンズID
    /// </summary>
    public int pinsId { get { return (int)appData["pins_id"]; } }

    /// <summary>
    /// ピンズ名
    /// </summary>
    public string name { get { return (string)appData["name"]; } }

    /// <summary>
    /// 説明文
    /// </summary>
    public string comment { get { return (string)appData["comment"]; } }

    /// <summary>
    /// ピンズチャレンジID
    /// </summary>
    public int pinsChallengeId { get { return (int)appData["pins_challenge_id"]; } }

    /// <summary>
    /// 効果種別
    /// </summary>
    public int effectKind { get { return (int)appData["effect_kind"]; } }

    /// <summary>
    /// 効果条件
    /// </summary>
    public int effectCondition { get { return (int)appData["effect_condition"]; } }

    /// <summary>
    /// 効果値
    /// </summary>
    public int effectParam { get { return (int)appData["effect_param"]; } }

    /// <summary>
    /// 表示開始日時
    /// </summary>
    public System.DateTime displayStartDate { get { return (System.DateTime)appData["display_start_date"]; } }

    /// <summary>
    /// 表示終了日時
    /// </summary>
    public System.DateTime displayEndDate { get { return (System.DateTime)appData["display_end_date"]; } }

    /// <summary>
    /// 効果値の計算方法
    /// </summary>
    public APP_DEFINE.PINS.EFFECT_PARAM_TYPE effectParamType
    {
        get { return UtilComponent.ConvertEnumVaule<APP_DEFINE.PINS.EFFECT_PARAM_TYPE>((int)appData["effect_param_type"]); }
    }


	/// <summary>
	/// ピンズの効果値を足して返す
	/// </summary>
    public int AddParam(int baseValue = 0)
    {
        int result = 0;
        switch(effectParamType)
        {
        case APP_DEFINE.PINS.EFFECT_PARAM_TYPE.VALUE:
            result = effectParam;
        	break;

        case APP_DEFINE.PINS.EFFECT_PARAM_TYPE.RATE:
            result = (int)((decimal)baseValue * ((decimal)effectParam / 100));
        	break;

		default:
			break;
        }
        return result;
    }

    /// <summary>
    /// 獲得済みのピンズか
    /// </summary>
    public bool IsGet(List<int> getPinsList)
    {
        return getPinsList.Contains(pinsId) ? true : false;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">mst_pinsのレスポンスデータ</param>
    public MstPinsData(AppData appData)
    {
        this.appData = appData;
    }

    /// <summary>
    /// 表示フラグ
    /// </summary>
    public bool isShow { get { return AppDateTime.IsWithIn(displayStartDate, displayEndDate); } }
}
