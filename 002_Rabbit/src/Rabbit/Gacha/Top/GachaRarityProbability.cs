/*
 * Shows a rarity's name and its share of the total ratio as a whole percent. For example,
 * probability 12.4 over maxProbability 100 gives 12.4, which Mathf.Round turns into "12%".
 */
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    public class GachaRarityProbability : MonoBehaviour
    {
        [SerializeField]
        private UILabel rarityName;
        [SerializeField]
        private UILabel probability;

        public void SetViewData(int rareId, float probability, float maxProbability)
        {
            var rare = UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.RARE>(rareId);
            var rarityString = APP_DEFINE.CARD.RARE_NAME[rare];
            rarityName.SetLabel(rarityString);

            var probabilityPercent = probability / maxProbability * 100;
            this.probability.SetLabel(string.Format("{0}%", Mathf.Round(probabilityPercent)));
        }
    }
}
