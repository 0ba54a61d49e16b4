/*
 * Maps each sort option to its label text for the avatar list, shop list and costume list, with
 * one table per sort enum.
 */
using System.Collections.Generic;

namespace Rabbit.Model.Hall
{
	public static class HallConfing
	{
		public static readonly Dictionary<SORT, string> SORT_NAME = new Dictionary<SORT, string> {
			{ SORT.NONE, MST_MESSAGE.HALL.HALL_AVATAR_SORT_NONE },
			{ SORT.NEW_SALE, MST_MESSAGE.HALL.HALL_AVATAR_SORT_NEW_SALE },
			{ SORT.NEW_GET, MST_MESSAGE.HALL.HALL_AVATAR_SORT_NEW_GET },
			{ SORT.OWN_NUM, MST_MESSAGE.HALL.HALL_AVATAR_SORT_OWN_NUM },
			{ SORT.RARE, MST_MESSAGE.HALL.HALL_AVATAR_SORT_RARE },
		};
		/// <summary>
		/// Looking up an enum value missing from a table throws KeyNotFoundException. The shop's
		/// open-date sort reuses the new-sale label, and so does the costume NEW sort below.
		/// </summary>
		public static readonly Dictionary<SORT_SHOP, string> SHOP_SORT_NAME = new Dictionary<SORT_SHOP, string> {
			{ SORT_SHOP.OPEN_DATE, MST_MESSAGE.HALL.HALL_AVATAR_SORT_NEW_SALE },
			{ SORT_SHOP.PRICE, MST_MESSAGE.HALL.HALL_AVATAR_SORT_PRICE },
			{ SORT_SHOP.RARE, MST_MESSAGE.HALL.HALL_AVATAR_SORT_RARE },
		};
		public static readonly Dictionary<SORT_COSTUME, string> COSTUME_SORT_NAME = new Dictionary<SORT_COSTUME, string> {
			{ SORT_COSTUME.NEW, MST_MESSAGE.HALL.HALL_AVATAR_SORT_NEW_SALE },
			{ SORT_COSTUME.RARE, MST_MESSAGE.HALL.HALL_AVATAR_SORT_RARE },
		};
	}
}
