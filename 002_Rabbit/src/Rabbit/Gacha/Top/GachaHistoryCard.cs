/*
 * Fills one card in the gacha history with the character's rarity name and name.
 */
using System.Linq.Expressions;
using UniRx;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
	public class GachaHistoryCard : MonoBehaviour
	{
		[SerializeField]
		UILabel rarityName;

		[SerializeField]
		UILabel charaName;

		public void SetViewData(MstCharaData mstChara)
		{
			rarityName.SetLabel(mstChara.mstCharaRare.name);
			charaName.SetLabel(mstChara.name);
		}
	}
}
