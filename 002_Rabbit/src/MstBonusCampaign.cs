/*
 * Turns one bonus campaign row into typed values. The bonus value type, bonus type and target type
 * become APP_DEFINE enums through UtilComponent.ConvertEnumVaule, the dates stay as DateTime, and
 * target_ids becomes a list of ints. Before the bonus type is converted, the raw number 22 is
 * replaced by SUPER_SUCCESS. IsMemberCampaign is then worked out from the converted bonus type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//================================================================================
/*!
@brief 各種ボーナスキャンペーン系のマスターデータ
*/
//================================================================================
public class MstBonusCampaign
{
    private const int SUPER_SUCCESS_TYPE_NO = 22;

    public MstBonusCampaign(AppData appData)
    {
        Id = (int)appData["id"];
        BonusValueType = UtilComponent.ConvertEnumVaule<APP_DEFINE.CAMPAIGN_BONUS_VALUE_TYPE>((int)appData["bonus_value_type"]);

        // スーパー成功確率ﾎﾞｰﾅｽのみ、元データが違うので
        // typeをずらす
        int bonusType = (int)appData["bonus_type"];
        if (bonusType == SUPER_SUCCESS_TYPE_NO)
        {
            bonusType = (int)APP_DEFINE.CAMPAIGN_BONUS_TYPE.SUPER_SUCCESS;
        }

        BonusType = UtilComponent.ConvertEnumVaule<APP_DEFINE.CAMPAIGN_BONUS_TYPE>(bonusType);
        BonusValue = (int)appData["bonus_value"];

        StartDate = (DateTime)appData["start_date"];
        EndDate = (DateTime)appData["end_date"];

        TargetType = UtilComponent.ConvertEnumVaule<APP_DEFINE.CAMPAIGN_TARGET_TYPE>((int)appData["target_type"]);
        string idList = (string)appData["target_ids"];
        // The empty list is assigned first, so a null or empty target_ids leaves TargetIdList
        // empty but never null.
        TargetIdList = new List<int>();
        if (string.IsNullOrEmpty (idList) == false) {
            TargetIdList = idList.Split<int>(new char[]{','}).ToList();
        }
    }

    //! ID.
    public int Id
    {
        get;
        private set;
    }

    //! ボーナス値タイプ.
    public APP_DEFINE.CAMPAIGN_BONUS_VALUE_TYPE BonusValueType
    {
        get;
        private set;
    }

    //! ボーナスタイプ.
    public APP_DEFINE.CAMPAIGN_BONUS_TYPE BonusType
    {
        get;
        private set;
    }

    //! ボーナス値.
    public int BonusValue
    {
        get;
        private set;
    }

    //! 開始日時.
    public DateTime StartDate
    {
        get;
        private set;
    }

    //! 終了日時.
    public DateTime EndDate
    {
        get;
        private set;
    }

    //! ターゲットタイプ.
    public APP_DEFINE.CAMPAIGN_TARGET_TYPE TargetType
    {
        get;
        private set;
    }

    //! ターゲットIDリスト.
    public List<int> TargetIdList
    {
        get;
        private set;
    }

	//! メンバーかどうかを取得します.
	public bool IsMemberCampaign
	{
		get
		{
			// Only the first character of the enum's decimal value is checked. 21 and 2 both start
			// with '2' and give true, 12 gives false, and a negative value starts with '-' and
			// gives false.
			char c = ((int)BonusType).ToString()[0];
			return c == '2' ? true : false;// 1桁目
		}
	}
}
