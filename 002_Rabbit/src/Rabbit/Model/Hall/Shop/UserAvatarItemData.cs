/*
 * Builds a record of one avatar item a user owns by joining a server response entry with the
 * matching master row from Cache.mst.AvatarItem. The response supplies the per-user values: id,
 * count, acquisition date, motion list and four set counts. The master row, looked up by that id,
 * supplies slave number, rarity, sell price, name, description, category and release date. Fields
 * are readonly after construction, though both lists are handed out as mutable List<int> objects.
 */
using System;
using System.Collections.Generic;

namespace Rabbit.Model.Hall.Shop
{
    public class UserAvatarItemData
    {
        private readonly int _avatarItemID;
        private readonly int _slaveNum;
        private readonly int _rare;
        private readonly int _sellPrice;
        private readonly string _name;
        private readonly string _description;
        private readonly CATEGORY _category;
        private readonly List<int> _motionList;
        private readonly List<int> _setCountList;
        private readonly DateTime _getDate;
        private readonly DateTime _releaseDate;
        private readonly int _count;

        public UserAvatarItemData(AppData userOrnamentIndexResponse)
        {
            // Read first because the master lookup below is keyed by this id.
            _avatarItemID = userOrnamentIndexResponse["avatar_item_id"];
            _count = userOrnamentIndexResponse["count"];
            _getDate = userOrnamentIndexResponse["create_date"];
            _motionList = new List<int>();
            // When motion_list is null the list stays empty rather than null.
            if (userOrnamentIndexResponse["motion_list"] != null)
            {
                foreach (AppData motion in userOrnamentIndexResponse["motion_list"])
                {
                    _motionList.Add(motion);
                }
            }

            _setCountList = new List<int>();
            // Always exactly four entries, at indexes 0 to 3, matching keys set_count_0 to
            // set_count_3.
            _setCountList.Add(userOrnamentIndexResponse["set_count_0"]);
            _setCountList.Add(userOrnamentIndexResponse["set_count_1"]);
            _setCountList.Add(userOrnamentIndexResponse["set_count_2"]);
            _setCountList.Add(userOrnamentIndexResponse["set_count_3"]);

            var mstAvatarItem = Cache.mst.AvatarItem[_avatarItemID];
            _slaveNum = mstAvatarItem.SlaveNumber;
            _rare = mstAvatarItem.Rare;
            _sellPrice = mstAvatarItem.SellPrice;
            _name = mstAvatarItem.Name;
            _description = mstAvatarItem.Description;
            // The master row stores the category as an int, which is cast to CATEGORY here.
            _category = (CATEGORY)mstAvatarItem.Category;
            _releaseDate = mstAvatarItem.ReleaseDate;
        }

        public int AvatarItemID => _avatarItemID;
        public int SlaveNum => _slaveNum;
        public int Rare => _rare;
        public int SellPrice => _sellPrice;
        public string Name => _name;
        public string Description => _description;
        public CATEGORY Category => _category;
        public List<int> MotionList => _motionList;
        public List<int> SetCountList => _setCountList;
        public DateTime GetDate => _getDate;
        public DateTime ReleaseDate => _releaseDate;

        public int Count => _count;
    }
}
