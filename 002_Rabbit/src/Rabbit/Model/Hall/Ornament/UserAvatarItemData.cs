/*
 * Holds one record of an owned item. The response constructor reads the id, owned count, date it
 * was gained and four or five set counts from one API entry. It then fills name, rarity, price,
 * category, release date, motion flag and attribute names from the master caches. The
 * parameterless constructor builds the placeholder used when nothing is chosen. Only Count changes
 * after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rabbit.Model.Hall.Ornament {
	public class UserAvatarItemData {
		private readonly int _avatarItemID;
		private readonly int _slaveNum;
		private readonly int _rare;
		private readonly int _sellPrice;
		private readonly string _name;
		private readonly string _description;
		private readonly CATEGORY _category;
		private readonly List<int> _setCountList;
		private readonly int _setMaxCount;
		private readonly DateTime _getDate;
		private readonly DateTime _releaseDate;
		private readonly bool _isMotion;
		private readonly Dictionary<int, string> _attributeDict;

		private int _count;

		public UserAvatarItemData(AppData userOrnamentIndexResponse) {
			_avatarItemID = (int)userOrnamentIndexResponse["avatar_item_id"];
			_count = (int)userOrnamentIndexResponse["count"];
			_getDate = (DateTime)userOrnamentIndexResponse["create_date"];
			_setCountList = new List<int>();
			_setCountList.Add((int)userOrnamentIndexResponse["set_count_0"]);
			_setCountList.Add((int)userOrnamentIndexResponse["set_count_1"]);
			_setCountList.Add((int)userOrnamentIndexResponse["set_count_2"]);
			_setCountList.Add((int)userOrnamentIndexResponse["set_count_3"]);
			// The fifth set count is optional, so the list holds four or five entries.
			if (userOrnamentIndexResponse.ContainsKey("set_count_4")) {
				_setCountList.Add((int)userOrnamentIndexResponse["set_count_4"]);
			}

			// The highest set count is kept, for example 0, 2, 1, 0 gives 2. The list always has
			// at least four entries here, so Max has values to compare.
			_setMaxCount = _setCountList.Max();

			// The item id must exist in the AvatarItem cache, or this lookup throws and the record
			// is not built.
			var avatarItemMasterData = Cache.mst.AvatarItem[_avatarItemID];
			_slaveNum = avatarItemMasterData.SlaveNumber;
			_rare = avatarItemMasterData.Rare;
			_sellPrice = avatarItemMasterData.SellPrice;
			_name = avatarItemMasterData.Name;
			_description = avatarItemMasterData.Description;
			_category = (CATEGORY)avatarItemMasterData.Category;
			_releaseDate = avatarItemMasterData.ReleaseDate;
			_isMotion = avatarItemMasterData.MotionFlg;
			_attributeDict = new Dictionary<int, string>();
			// Each attribute id in the master list is looked up to get its name. Dictionary.Add
			// throws if an attribute id appears twice.
			for (var i = 0; i < avatarItemMasterData.AttributeList.Count; i++) {
				var avatarAttributeMasterData = Cache.mst.AvatarAttribute[avatarItemMasterData.AttributeList[i]];
				_attributeDict.Add(avatarAttributeMasterData.AttributeID, avatarAttributeMasterData.Name);
			}
		}

		public UserAvatarItemData() {
			_avatarItemID = -1;
			_count = 0;
			_getDate = AppDateTime.Now;
			_setCountList = new List<int>();
			_setMaxCount = 0;
			_slaveNum = -1;
			_rare = 0;
			_sellPrice = 0;
			_name = "-";
			// The placeholder shows the no-ornament message, with id -1 and slave number -1. Both
			// dates use the current time and the motion flag stays false.
			_description = MST_MESSAGE.HALL.NO_ORNAMENT;
			_category = CATEGORY.None;
			_releaseDate = AppDateTime.Now;
			_attributeDict = new Dictionary<int, string>();
		}

		public int AvatarItemID => _avatarItemID;

		public int SlaveNum => _slaveNum;

		public int Rare => _rare;

		public int SellPrice => _sellPrice;

		public string Name => _name;

		public string Description => _description;

		public CATEGORY Category => _category;

		/// <summary>
		/// The stored list and dictionary are returned as they are, so a caller's changes alter
		/// this record.
		/// </summary>
		public List<int> SetCountList => _setCountList;

		public int SetMaxCount => _setMaxCount;

		public DateTime GetDate => _getDate;

		public DateTime ReleaseDate => _releaseDate;

		public bool IsMotion => _isMotion;

		public Dictionary<int, string> AttributeDict => _attributeDict;

		public int Count => _count;

		/// <summary>
		/// The sold amount is subtracted with no lower bound, for example 5 minus 2 gives 3.
		/// </summary>
		public void UpdateCount(int sellCount) {
			this._count -= sellCount;
		}
	}
}
