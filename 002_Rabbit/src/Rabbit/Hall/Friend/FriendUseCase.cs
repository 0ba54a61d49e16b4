/*
 * Exposes one friend entry as read-only reactive values built from a FriendResponse, and forwards
 * visit presses. Visiting is fixed at construction by comparing the entry's user id with the
 * visited friend's id. Afterwards only ChangeToFriend changes a value.
 */
namespace Rabbit.Hall.Friend {
	using UniRx;

	public class FriendUseCase : IFriendOutput {
		private readonly IFriendInput _friendInput;

		private readonly ReactiveProperty<FriendParamData> _charaData;
		private readonly ReactiveProperty<bool> _beFriend;
		private readonly ReactiveProperty<bool> _updated;
		private readonly ReactiveProperty<bool> _visiting;
		private readonly ReactiveProperty<bool> _liked;
		private readonly ReactiveProperty<int> _rank;
		private readonly ReactiveProperty<string> _userName;

		public FriendUseCase(
			IFriendInput friendInput,
			FriendResponse friendResponse,
			string friendUserId) {
			_friendInput = friendInput;

			_charaData = new ReactiveProperty<FriendParamData>(friendResponse.ToFriendParamData());
			// The flags, rank and name are read once here.
			_beFriend = new ReactiveProperty<bool>(friendResponse.FriendFlg);
			_updated = new ReactiveProperty<bool>(friendResponse.NewFlg);
			_visiting = new ReactiveProperty<bool>(friendResponse.UserId == friendUserId);
			_liked = new ReactiveProperty<bool>(friendResponse.LikedFlg);
			_rank = new ReactiveProperty<int>(friendResponse.Rank);
			_userName = new ReactiveProperty<string>(friendResponse.Nickname);
		}

		public IReadOnlyReactiveProperty<FriendParamData> CharaData => _charaData;

		public IReadOnlyReactiveProperty<bool> BeFriend => _beFriend;

		public IReadOnlyReactiveProperty<bool> Updated => _updated;

		public IReadOnlyReactiveProperty<bool> Visiting => _visiting;

		public IReadOnlyReactiveProperty<bool> Liked => _liked;

		public IReadOnlyReactiveProperty<int> Rank => _rank;

		public IReadOnlyReactiveProperty<string> UserName => _userName;

		public IObservable<string> OnVisitAsObservable() {
			// Emits the entry's user id for each press, but drops it when this entry is the friend
			// already being visited. Example: an entry whose id equals friendUserId never emits.
			return _friendInput.OnVisitAsObservable()
				.Select(_ => _charaData.Value.userId)
				.Where(e => !_visiting.Value);
		}

		public void ChangeToFriend() {
			_beFriend.Value = true;
		}
	}
}
