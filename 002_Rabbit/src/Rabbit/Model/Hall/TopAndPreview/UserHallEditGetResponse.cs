/*
 * Wraps the server reply for one edit slot: its avatar set and its per-profile wear entries, both
 * read from the "action" node. GetAvatarItemIdList turns the avatar set's body list into unique
 * avatar item ids.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class UserHallEditGetResponse
    {
        private readonly UserHallTopIndexResponse.AvatarSet _avatarSetResponse;
        private readonly List<CharaWearInfoResponse> _charaWearInfoResponse = new List<CharaWearInfoResponse>();

        public UserHallEditGetResponse(AppData appData)
        {
            _avatarSetResponse = new UserHallTopIndexResponse.AvatarSet(appData["action"]["avatar_set"]);
            // Unlike UserHallEditSetResponse, chara_wear_info is read here without a ContainsKey
            // check.
            foreach (AppData e in appData["action"]["chara_wear_info"])
            {
                _charaWearInfoResponse.Add(new CharaWearInfoResponse(e));
            }
        }

        public UserHallTopIndexResponse.AvatarSet AvatarSet
        {
            get { return _avatarSetResponse; }
        }

        public List<CharaWearInfoResponse> CharaWearInfo
        {
            get { return _charaWearInfoResponse; }
        }

        /// <summary>
        /// アバターアイテムIDリストを返却する
        /// </summary>
        /// <returns></returns>
        public List<int> GetAvatarItemIdList()
        {
            // Example: body entries with ids 5, 7, 5 give [5, 7], kept in first-seen order.
            return _avatarSetResponse.BodyList.Select(e => e.AvatarItemID).Distinct().ToList();
        }
    }
}
