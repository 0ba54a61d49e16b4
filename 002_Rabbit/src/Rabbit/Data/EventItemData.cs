/*
 * An immutable IEventItemData holding an item id, an image URL and a count, all set once through
 * the constructor. No values are checked, so a null URL or a negative count is stored as given.
 */
using UnityEngine;

namespace Rabbit.Data
{
	public class EventItemData : IEventItemData
	{
		private readonly int _itemID;
		private readonly string _imageUrl;
		private readonly int _count;

		public EventItemData(int itemID, string imageUrl, int count)
		{
			_itemID = itemID;
			_imageUrl = imageUrl;
			_count = count;
		}

		public int ItemID
		{
			get { return _itemID; }
		}

		public string ImageUrl
		{
			get { return _imageUrl; }
		}

		public int Count
		{
			get { return _count; }
		}
	}
}
