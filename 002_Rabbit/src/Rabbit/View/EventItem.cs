/*
 * One event item cell. It keeps an item ID that the group uses to find it, loads its icon by image
 * name, and shows a count through a serialized format string.
 */
using UnityEngine;

namespace Rabbit.View
{
	public class EventItem : PrefabBehaviour
	{
		[SerializeField]
		protected GameImageView _icon;
		[SerializeField]
		private UILabel _lblCount;
		[SerializeField]
		private string _countFormat = "{0}";

		internal int ItemID { get; set; }

		internal void SetTexture(string path)
		{
			_icon.LoadImageName(path, false);
		}

		internal void SetCount(int count)
		{
			// With the default format "{0}", a count of 5 shows as "5".
			UtilComponent.SetLabel(_lblCount, string.Format(_countFormat, count));
		}
	}
}
