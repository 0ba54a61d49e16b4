/*
 * Fills one probability group panel from master data for one gacha table: a title, one row per
 * rarity showing its share of the total ratio, and one row per visible card rented from a shared
 * pool, followed by a secret row when that card also has a secret entry. Init builds the rows.
 * RepositionCoroutine then lays them out over two frames and sets RepositionDone.
 * ReturnAllCardProbabilities hands the card rows back to the pool before the group is discarded or
 * rebuilt.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    public class GachaProbabilityGroup : MonoBehaviour
    {
        [SerializeField]
        private UITable groupTable;
        [SerializeField]
        private UILabel groupTitle;
        [SerializeField]
        private UILabel rarityProbabilityTitle;
        [SerializeField]
        private UITable rarityProbabilityTable;
        [SerializeField]
        private UILabel cardProbabilityTitle;
        [SerializeField]
        private UITable cardProbabilityTable;
        [SerializeField]
        private UILabel cardCount;

        [SerializeField]
        private GameObject rarityProbabilityPrefab;

        [SerializeField]
        private Transform rarityProbabilityParent;
        [SerializeField]
        private Transform cardProbabilityParent;

        public bool RepositionDone { get; private set; }

        public void Init(DisplayProbability displayProbability, GachaCardProbabilityPool gachaCardProbabilityPool)
        {
            groupTitle.SetLabel(displayProbability.CharaDataTitle);
            var gachaCharaDataDictionary = Cache.mst.mstGachaCharaDataWithRatio(displayProbability.CharaDataIdBefore);
            // The denominator sums every entry, secret ones included, so rarity and card
            // percentages share the same total.
            var maxProbability = gachaCharaDataDictionary.Sum(pair => pair.Value.ratio);

            // レアリティ毎の排出確率を計算して表示する
            var probabilities = gachaCharaDataDictionary.Select(pair => pair.Value).GroupBy(
                mstGachaChara => Cache.mst.chara[mstGachaChara.charaId].rareId).Select(
                groups => new { RareId = groups.Key, Sum = groups.Sum(mstGachaChara => mstGachaChara.ratio) });

            // 計算した結果を表示する
            probabilities.Where(pair => pair.Sum > 0).Foreach(pair =>
                {
                    // Ratios are summed per rareId of the master character, and a rarity whose sum
                    // is 0 gets no row. For example, ratios 3 (SSR), 17 (SR) and 80 (R) give three
                    // rows over a total of 100.
                    var rarityProbability = Instantiate(rarityProbabilityPrefab, rarityProbabilityParent, false).GetComponent<GachaRarityProbability>();
                    GameObjectExtension.SafeActive(rarityProbability, true);
                    rarityProbability.SetViewData(pair.RareId, pair.Sum, maxProbability);
                });

            // キャラクターの排出確率を表示する
            gachaCharaDataDictionary.Select(pair => pair.Value).Where(mstGachaChara => !mstGachaChara.isSecret).Select(
                (mstGachaChara, index) => new { MstGachaChara = mstGachaChara, Index = index }).Foreach(
                    pair =>
                        {
                            // The index counts only non-secret entries, so index % 2 alternates
                            // across visible cards, and a secret row takes the same flag as the
                            // card above it.
                            var mstChara = Cache.mst.chara[pair.MstGachaChara.charaId];

                            var gachaCardProbability = gachaCardProbabilityPool.Rent();
                            gachaCardProbability.transform.SetParent(cardProbabilityParent, false);
                            gachaCardProbability.SafeActive(true);
                            gachaCardProbability.SetViewData(mstChara, pair.MstGachaChara, pair.Index % 2 == 0, maxProbability, false);

                            // Only the first secret entry with the same charaId is shown, and it
                            // is placed right after its normal row.
                            if (gachaCharaDataDictionary.Any(e => e.Value.charaId == pair.MstGachaChara.charaId && e.Value.isSecret))
                            {
                                var mstGachaCharaData =
                                gachaCharaDataDictionary.First(e => e.Value.charaId == pair.MstGachaChara.charaId && e.Value.isSecret).Value;

                                var secretGachaCardProbability = gachaCardProbabilityPool.Rent();
                                secretGachaCardProbability.transform.SetParent(cardProbabilityParent, false);
                                secretGachaCardProbability.SafeActive(true);
                                secretGachaCardProbability.SetViewData(mstChara, mstGachaCharaData, pair.Index % 2 == 0, maxProbability, true);
                            }
                        });

            // 文言を表示する
            rarityProbabilityTitle.SetLabel(MST_MESSAGE.GACHA.RARE_PROB);
            cardProbabilityTitle.SetLabel(MST_MESSAGE.GACHA.CARD_PROB);
            // The count is the dictionary size, so secret entries are counted too.
            cardCount.SetLabel(string.Format(MST_MESSAGE.GACHA.EMISSION_CARD_NUM, gachaCharaDataDictionary.Count));
        }

        public IEnumerator RepositionCoroutine()
        {
            // The inner tables are laid out first. After one frame the outer table repositions
            // using their new sizes, and RepositionDone tells callers polling it that both steps
            // have finished.
            rarityProbabilityTable.Reposition();
            cardProbabilityTable.Reposition();

            yield return null;

            groupTable.Reposition();
            RepositionDone = true;
        }

        public void ReturnAllCardProbabilities(GachaCardProbabilityPool gachaCardProbabilityPool)
        {
            // Every row under the card table goes back to the pool. Rarity rows are instantiated,
            // not rented, so they are not returned here.
            cardProbabilityTable.GetChildList().Select(child => child.GetComponent<GachaCardProbability>()).Foreach(gachaCardProbabilityPool.Return);
        }
    }
}
