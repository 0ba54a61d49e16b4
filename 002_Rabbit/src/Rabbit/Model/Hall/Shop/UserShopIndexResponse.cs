/*
 * Parses the shop index response, reading every field from its "action" node. It builds two maps
 * from integer key to exchange count (overall and today), wraps each user avatar item entry in
 * UserAvatarItemData, and stores the ornament count, the ornament maximum and an open flag. Each
 * map is filled by iterating the object's pairs, parsing the key as an int and reading the value
 * back by its string key.
 */
using System.Collections.Generic;

namespace Rabbit.Model.Hall.Shop
{
    public class UserShopIndexResponse
    {
        private readonly Dictionary<int, int> _exchangeCountAll = new Dictionary<int, int>();
        private readonly Dictionary<int, int> _exchangeCountToday = new Dictionary<int, int>();
        private readonly List<UserAvatarItemData> _userAvatarItem = new List<UserAvatarItemData>();
        private readonly int _ornamentCount;
        private readonly int _ornamentMax;
        private readonly int _isOpen;

        public UserShopIndexResponse(AppData response)
        {
            foreach (KeyValuePair<object, object> exchangeCountAll in response["action"]["all_exchange_count"])
            {
                // A non-integer key throws from int.Parse, and two keys that parse to the same int
                // throw from Dictionary.Add.
                _exchangeCountAll.Add(int.Parse(exchangeCountAll.Key.ToString()),
                    response["action"]["all_exchange_count"][exchangeCountAll.Key.ToString()]);
            }

            foreach (KeyValuePair<object, object> exchangeCountToday in response["action"]["today_exchange_count"])
            {
                _exchangeCountToday.Add(int.Parse(exchangeCountToday.Key.ToString()),
                    response["action"]["today_exchange_count"][exchangeCountToday.Key.ToString()]);
            }

            foreach (AppData userAvatarItem in response["action"]["user_avatar_item_info"])
            {
                // Each entry also triggers a master-data lookup inside UserAvatarItemData.
                _userAvatarItem.Add(new UserAvatarItemData(userAvatarItem));
            }

            _ornamentCount = response["action"]["ornament_count"];
            _ornamentMax = response["action"]["ornament_max"];
            _isOpen = response["action"]["is_open"];
        }

        public Dictionary<int, int> ExchangeCountAll => _exchangeCountAll;
        public Dictionary<int, int> ExchangeCountToday => _exchangeCountToday;
        public List<UserAvatarItemData> UserAvatarItems => _userAvatarItem;
        public int OrnamentCount => _ornamentCount;
        public int OrnamenMax => _ornamentMax;
        /// <summary>
        /// Any positive is_open counts as open; zero or a negative value counts as closed.
        /// </summary>
        public bool IsOpen => _isOpen > 0;
    }
}
