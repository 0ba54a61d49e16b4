/*
 * Adds hall flags to friend data: new, liked and whether the entry came from a random pick. Only
 * the not-set flag can change after construction, through SetUserHallPlay.
 */
namespace Rabbit.Model.Hall
{
	public class HallFriendParamData : FriendParamData
	{
		private readonly bool _isNew;

		private readonly bool _isLiked;

		private bool _isNotSet;

		private readonly bool _isRandom;

		public bool IsNew => _isNew;

		public bool IsLiked => _isLiked;

		public bool IsNotSet => _isNotSet;

		public bool IsRandom => _isRandom;

		public HallFriendParamData(AppData data, bool isRandom) : base(data)
		{
			// Unlike the base class, these keys are read without a ContainsKey check; a value of 1
			// means true.
			_isNew = (int)data["new_flg"] == 1;
			_isLiked = (int)data["liked_flg"] == 1;
			_isRandom = isRandom;
		}

		public void SetUserHallPlay(bool isNotSet)
		{
			_isNotSet = isNotSet;
		}
	}
}
