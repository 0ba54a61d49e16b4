/*
 * Drives the friend list: fixed label texts, a count of real friends, and a stream of user ids to
 * visit. Init marks the current user's own entry as visited. OnVisitAsObservable then builds one
 * FriendUseCase per response and merges their visit streams with random-visit requests.
 * OverrideFriendResponse and OverrideFriendIcon later update the response data and those built
 * entries. All members share the same response list, so changes made by Init and
 * OverrideFriendResponse are also seen in what the visit stream emits.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Hall.Friend
{
	public class FriendListUseCase : IFriendListOutput
	{
		private readonly ReactiveProperty<string> _listButtonText;
		private readonly ReactiveProperty<string> _counterText;
		private readonly ReactiveProperty<string> _randomVisitButtonText;
		private readonly ReactiveProperty<string> _count;
		private readonly IFriendListInput _friendListInput;
		private readonly IFriendFactory _friendFactory;
		private readonly List<FriendResponse> _friendListResponse;
		private readonly string _friendUserId;
		private readonly List<FriendUseCase> _friendUseCaseList = new List<FriendUseCase>();
		private readonly Subject<bool> _switchOpenSubject = new Subject<bool>();

		public FriendListUseCase(IFriendListInput friendListInput, IFriendFactory friendFactory, List<FriendResponse> friendListResponse, string friendUserId)
		{
			_friendListInput = friendListInput;
			_friendFactory = friendFactory;
			_friendListResponse = friendListResponse;
			_friendUserId = friendUserId;

			_listButtonText = new ReactiveProperty<string>(MST_MESSAGE.HALL.AVATAR_LIST);
			_counterText = new ReactiveProperty<string>(MST_MESSAGE.HALL.HALL_FRIEND);
			_randomVisitButtonText = new ReactiveProperty<string>(MST_MESSAGE.HALL.RANDOM_BUTTON);
			// Only entries with FriendFlg set are counted, e.g. three responses with flags true,
			// false, true give "2".
			_count = new ReactiveProperty<string>(_friendListResponse.Count(e => e.FriendFlg).ToString());
		}

		public IReadOnlyReactiveProperty<string> ListButtonText { get { return _listButtonText; } }
		public IReadOnlyReactiveProperty<string> CounterText { get { return _counterText; } }
		public IReadOnlyReactiveProperty<string> RandomVisitButtonText { get { return _randomVisitButtonText; } }
		public IReadOnlyReactiveProperty<string> Count { get { return _count; } }

		public void Init()
		{
			// Changes the response objects in place, so this must run before anything reads their
			// visited state.
			for (var i = 0; i < _friendListResponse.Count; i++)
			{
				// 自分で訪問したときにば強制的に訪問済みにしている.
				if (_friendListResponse[i].UserId == _friendUserId)
				{
					_friendListResponse[i].ForceVisited();
				}
			}
		}

		public IObservable<bool> OnSwitchOpenedAsObservable()
		{
			return _switchOpenSubject;
		}

		public IObservable<Tuple<List<FriendResponse>, string>> OnVisitAsObservable()
		{
			// OrderByDescending on a bool puts FriendFlg true entries first, keeping the original
			// order within each group.
			_friendListResponse.OrderByDescending(e =>
			{
				var result = true;
				return e.FriendFlg == result;
			}).ToList().ForEach(e =>
			{
				// Each call appends one FriendUseCase per response, and OverrideFriendIcon only
				// walks entries added here, so this must run first.
				var friend = _friendFactory.Create(e, _friendUserId);
				_friendUseCaseList.Add(friend);
			});
			var friendUseCaseList = _friendUseCaseList.Select(e => e.OnVisitAsObservable()).ToArray();
			return _friendListInput.OnRandomVisitAsObservable()
				.Where(_ => _friendListResponse.Any(e => e.UserId != _friendUserId))
				.Select(_ =>
				{
					var friendResponse = _friendListResponse.Where(e => e.UserId != _friendUserId).Random();
					return friendResponse.UserId;
				}).Merge(friendUseCaseList).Select(e => Tuple.Create(_friendListResponse, e));
		}

		public void SetOpened(bool opened)
		{
			_switchOpenSubject.OnNext(opened);
		}

		public void OverrideFriendResponse()
		{
			for (var i = 0; i < _friendListResponse.Count; i++)
			{
				if (_friendListResponse[i].UserId == _friendUserId)
				{
					// Only the entry whose UserId matches the current visit target is changed, and
					// it is changed in place.
					_friendListResponse[i].ForceLiked();
				}
			}
		}

		public void OverrideFriendIcon()
		{
			for (var i = 0; i < _friendUseCaseList.Count; i++)
			{
				// The visited user's entry is the one built as Visiting in OnVisitAsObservable.
				if (_friendUseCaseList[i].Visiting.Value)
				{
					_friendUseCaseList[i].ChangeToFriend();
				}
			}
		}
	}
}
