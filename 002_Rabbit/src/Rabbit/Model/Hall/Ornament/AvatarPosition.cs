/*
 * Keeps one avatar item's placement data, read from the AvatarItem master cache. The id
 * constructor also builds the asset bundle path and asset name from the item id, and the
 * parameterless constructor marks an empty selection.
 */
namespace Rabbit.Model.Hall.Ornament {
	public class AvatarPosition {
		private readonly int _avatarItemID;
		private readonly CATEGORY _category; 
		private readonly int _positionGroup;
		private readonly string _path;
		private readonly string _assetName;
		private readonly bool _motionFlg;

		public AvatarPosition(int avatarItemid) {
			_avatarItemID = avatarItemid;
			// The indexer needs the id to exist in the cache, so PreviewModel calls ContainsKey
			// before it uses this constructor.
			var mstData = Cache.mst.AvatarItem[_avatarItemID];
			_category = (CATEGORY) mstData.Category;
			_positionGroup = mstData.PositionGroup;
			_motionFlg = mstData.MotionFlg;
			_path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, mstData.AvatarItemID);
			_assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM_NAME, mstData.AvatarItemID);
		}

		/// <summary>
		/// In the empty marker the id is -1 and the category is None. Path and asset name stay
		/// null, the position group is 0 and the motion flag is false.
		/// </summary>
		public AvatarPosition() {
			_avatarItemID = -1;
			_category = CATEGORY.None;
		}

		public int AvatarItemID => _avatarItemID;
		public CATEGORY Category => _category;

		public int PositionGroup => _positionGroup;

		public string Path => _path;

		public string AssetName => _assetName;

		public bool MotionFlg => _motionFlg;
	}
}
