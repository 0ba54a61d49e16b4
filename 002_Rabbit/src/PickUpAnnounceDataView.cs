/*
 * Builds the announcement panel for one upcoming pick-up. It shows the pick-up's name and period
 * and finds the scout whose schedule matches the pick-up dates. It then groups the pick-up
 * characters by rarity and spawns one NextPickUpCharaDataView per character under the table,
 * highest rarity first. The grouping is kept in a dictionary field keyed by rarity id, whose lists
 * hold the scout character ids passed to each row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class PickUpAnnounceDataView : BaseDataView
{

	/// <summary>ラベル：ピックアップ名</summary>
	public UILabel lblPickUpName;
	/// <summary>ラベル：ピックアップ期間</summary>
	public UILabel lblPickUpPiriod;
	
	/// <summary>表：キャラデータ</summary>
	public UITable tabelCharaData;

    // 次回ピックアップデータ
    private IDictionary<int, List<int>> nextPickUpDatas = new Dictionary<int, List<int>>();

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(MstScoutPickUpData pickUpData)
    {

        // データラベル設定
        UtilComponent.SetLabel(lblPickUpName, pickUpData.pickUpGameName);
        UtilComponent.SetLabel(lblPickUpPiriod, string.Format("{0} ~ {1}", pickUpData.startDate.ToString("yyyy/MM/dd HH:mm"), pickUpData.endDate.ToString("yyyy/MM/dd HH:mm")));

        //	保有中で開催可能なScoutIdを取得
        var holdingScoutId = 0;
        //	キャラIDとテーブル情報を照合
        foreach (var scoutData in Cache.mst.scoutData)
        {
            // Every scout that passes the date check overwrites the id, so the last match in the
            // dictionary's enumeration order wins; if nothing matches it stays 0 and that 0 is
            // passed to every row.
            if (AppDateTime.IsInclude(scoutData.Value.startDate, pickUpData.startDate, scoutData.Value.endDate, pickUpData.endDate))
            {
                //	開催しているのでidを代入
                holdingScoutId = scoutData.Value.scoutId;
            }
        }

        // キャラリスト処理込
        {
            // レア度ごとにまとめるリスト
            List<int> rareKeyList = new List<int>();
            // ノーマルキャラリスト処理
            foreach (var scoutCharaId in pickUpData.scoutPickUpCharaIdsDict)
            {

                // レアリティIDを取得
                var rareId = Cache.mst.chara[scoutCharaId.Key].mstCharaRare.rareId;

                // 新規キーなら追加
                if (!nextPickUpDatas.ContainsKey(rareId))
                {
                    // Each entry's key is a character id used only to look up its rarity, and its
                    // value is the scout character id kept for the row; rareKeyList records each
                    // rarity once, in first-seen order.
                    nextPickUpDatas.Add(rareId, new List<int>());
                    rareKeyList.Add(rareId);
                }

                // キャラリストを追加
                nextPickUpDatas[rareId].Add(scoutCharaId.Value);
            }

            // シークレットレアリストの処理
            foreach (var scoutCharaId in pickUpData.scoutPickUpSecretCharaIdsDict)
            {
                // レアリティIDを取得
                var rareId = Cache.mst.chara[scoutCharaId.Key].mstCharaRare.rareId;

                // 新規キーなら追加
                if (!nextPickUpDatas.ContainsKey(rareId))
                {
                    // Secret characters go into the same rarity buckets after the normal ones, so
                    // within one rarity they are spawned after the normal characters.
                    nextPickUpDatas.Add(rareId, new List<int>());
                    rareKeyList.Add(rareId);
                }

                // キャラリストを追加
                nextPickUpDatas[rareId].Add(scoutCharaId.Value);

            }

            // レアリティキーリスト順に並び替える
            rareKeyList.Sort();
            // 逆転する。 IDが大きいキャラが一番上になる
            rareKeyList.Reverse();

            // 格納されているリストを元に生成
            foreach (var rareKey in rareKeyList)
            {
                // Sorting then reversing gives descending rarity ids: rarities first seen as 3, 5,
                // 4 are spawned as 5, 4, 3, each bucket in insertion order.
                foreach (var charaId in nextPickUpDatas[rareKey])
                {
                    var view = PrefabBehaviour.Load<NextPickUpCharaDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.NEXT_PICKUP_CHARA_VIEW, tabelCharaData.transform);
                    view.Init(charaId, pickUpData, holdingScoutId);
                    view.ViewWillApper();
                }
            }
        }
    }
}
