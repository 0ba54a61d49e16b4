/*
 * Fills one row of a probability list. It sets the rarity, name and attribute labels, and shows
 * the ratio as a percentage of maxProbability. It also sets the background alpha by row parity,
 * the secret marker and the extra item sprite.
 */
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
	/// <summary>
	/// カード1枚を表示するビュー
	/// </summary>
	public class GachaCardProbability : MonoBehaviour
	{
		[SerializeField]
		UILabel rarityName;

		[SerializeField]
		UILabel charaName;

		[SerializeField]
		UILabel attributeName;

		[SerializeField]
		UILabel probability;

		[SerializeField]
		UISprite additionalItemSprite;

		[SerializeField]
		UISprite[] backgrounds;

		[SerializeField]
		GameObject secret;

		public void SetViewData(
			MstCharaData mstChara,
			MstGachaCharaData mstGachaChara,
			bool even = false,
			float maxProbability = 0f,
			bool isSecret = false)
		{
			rarityName.SetLabel(mstChara.mstCharaRare.name);
			charaName.SetLabel(mstChara.name);
			attributeName.SetLabel(APP_DEFINE.CARD.ATTRIBUTE_NAME[mstChara.mainAttributeId]);
			// Scaling by 10000, rounding and dividing by 100 keeps two decimals; for example,
			// ratio 3 and max 200 gives 150, shown as "1.5%".
			var prob = (mstGachaChara.ratio / maxProbability * 10000);
			probability.SetLabel(string.Format("{0}%", Mathf.Round(prob) / 100));
			// Rows with even false get alpha 64 and rows with even true get 32, which makes
			// adjacent rows alternate.
			Color color = !even ? Util.ConvertColor (255, 255, 255, 64f) : Util.ConvertColor (255, 255, 255, 32f);
			backgrounds.Where (bg => bg != null).Foreach (bg => {
				bg.color = color;
			});
			secret.SafeActive (isSecret);
			APP_DEFINE.CARD.SetAdditionalItemImage(ref additionalItemSprite, mstChara.charaId);
		}
	}
}
