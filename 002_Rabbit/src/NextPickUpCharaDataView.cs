/*
 * Fills one row of the upcoming pick-up list with a character's rarity, name, normal scout cost
 * and discounted cost. The scout entry is found in the master cache by the held scout id and the
 * scout character id, and the character entry by that entry's character id.
 */
using UnityEngine;
public class NextPickUpCharaDataView : BaseDataView
{
    // サーバーのマスターデータは％なので調整
    private const int PERCENTAGE = 100;

	/// <summary>ラベル：レアリティ</summary>
	public UILabel lblRarity;
	/// <summary>ラベル：キャラクター名</summary>
	public UILabel lblName;
	/// <summary>ラベル：ノーマル利用枚数</summary>
	public UILabel lblNomalSP;
	/// <summary>ラベル：割引き利用枚数</summary>
	public UILabel lblDiscoutSP;
	
	/// <summary>スプライト：レアリティ</summary>
	public UISprite spRarity;
	/// <summary>スプライト：キャラクター名表示枠</summary>
	public UISprite spName;
	/// <summary>スプライト：利用SP</summary>
	public UISprite spSP;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(int scoutCharaId, MstScoutPickUpData pickUpData, int holdingScoutId)
    {
        // マスターデータ取得
        var mstScoutData = Cache.mst.scoutChara[holdingScoutId][scoutCharaId];
        var charaData = Cache.mst.chara[mstScoutData.charaId];

        // レアリティ設定
        UtilComponent.SetLabel(lblRarity, charaData.mstCharaRare.name);

        // キャラ名設定
        UtilComponent.SetLabel(lblName, charaData.name);

        // ノーマルコスト取得
        int normalCost = mstScoutData.cost;

        // 割引き
        int discountCost = normalCost - (normalCost * pickUpData.discount / PERCENTAGE);

        // コスト設定
        UtilComponent.SetLabel(lblNomalSP, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_GRAY_SP, normalCost.ToString("#,0")));
        // The discount is a whole percentage applied with integer division: cost 999 and discount
        // 15 give 999*15/100 = 149, so 850 is shown; the "#,0" format adds group separators, as in
        // 1,050.
        UtilComponent.SetLabel(lblDiscoutSP, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_PINK_SP, discountCost.ToString("#,0")));
    }
}
