/*
 * Pairs a character profile id with the avatar item id it wears. The pair is read either from an
 * AppData response, where both keys must exist, or from two given ints, and neither value can
 * change after construction.
 */
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
    public class CharaWearInfoResponse
    {
        private readonly int _charaProfileId;
        private readonly int _avatarItemId;

        public CharaWearInfoResponse(AppData response)
        {
            _charaProfileId = (int) response["chara_profile_id"];
            _avatarItemId = (int) response["avatar_item_id"];
        }

        public CharaWearInfoResponse(int charaProfileId, int avatarItemId)
        {
            _charaProfileId = charaProfileId;
            _avatarItemId = avatarItemId;
        }

        public int CharaProfileId
        {
            get { return _charaProfileId; }
        }

        public int AvatarItemId
        {
            get { return _avatarItemId; }
        }
    }
}
