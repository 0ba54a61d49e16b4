/*
 * Holds one friend's detail values as read-only reactive properties, each seeded once from a
 * FriendResponse in the constructor and never reassigned here. Open and close requests go through
 * a subject: SetOpened pushes the flag, and subscribers of OnSwitchOpenedAsObservable receive it.
 */
using System;
using UniRx;

namespace Rabbit.Hall.Friend
{
	public class FriendDetailUseCase : IFriendDetailOutput
	{
		private readonly ReactiveProperty<FriendParamData> _charaData;
		private readonly ReactiveProperty<int> _rank;
		private readonly ReactiveProperty<int> _pinsId;
		private readonly ReactiveProperty<string> _nickname;
		private readonly ReactiveProperty<string> _comment;
		/// <summary>
		/// A plain Subject keeps no last value, so only observers already subscribed when SetOpened
		/// runs receive that flag.
		/// </summary>
		private Subject<bool> _switchOpenedSubject = new Subject<bool>();

		public FriendDetailUseCase(FriendResponse friendResponse)
		{
			// The character data is converted by the response itself, so its layout is whatever
			// ToFriendParamData builds.
			_charaData = new ReactiveProperty<FriendParamData>(friendResponse.ToFriendParamData());
			_rank = new ReactiveProperty<int>(friendResponse.Rank);
			_pinsId = new ReactiveProperty<int>(friendResponse.PinsId);
			_nickname = new ReactiveProperty<string>(friendResponse.Nickname);
			_comment = new ReactiveProperty<string>(friendResponse.Comment);
		}

		public IReadOnlyReactiveProperty<FriendParamData> CharaData { get { return _charaData; } }
		public IReadOnlyReactiveProperty<int> Rank { get { return _rank; } }
		public IReadOnlyReactiveProperty<int> PinsId { get { return _pinsId; } }
		public IReadOnlyReactiveProperty<string> Nickname { get { return _nickname; } }
		public IReadOnlyReactiveProperty<string> Comment { get { return _comment; } }

		public event Func<bool> ChangeOpenedEvent;

		public IObservable<bool> OnSwitchOpenedAsObservable()
		{
			return _switchOpenedSubject;
		}

		public void SetOpened(bool opened)
		{
			_switchOpenedSubject.OnNext(opened);
		}
	}
}
