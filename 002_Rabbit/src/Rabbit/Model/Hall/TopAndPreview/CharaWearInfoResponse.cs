/*
 * Reads one server data entry into a character profile id and the id of the avatar item applied to
 * it, both cast to int.
 */
namespace Rabbit.Model.Hall.TopAndPreview
{
	public class CharaWearInfoResponse
	{
		private readonly int _charaProfileId;
		private readonly int _avatarItemId;

		public CharaWearInfoResponse(AppData appData)
		{
			_charaProfileId = (int)appData["chara_profile_id"];
			_avatarItemId = (int)appData["avatar_item_id"];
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
