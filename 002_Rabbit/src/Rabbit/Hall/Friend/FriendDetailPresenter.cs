/*
 * Binds a friend detail panel to the streams of an IFriendDetailOutput, with each stream writing
 * into one view: the character data view, the rank, the pins image, the nickname and the comment.
 * A separate open/closed stream slides the whole panel up or down by its widget height with a
 * DOTween sequence. Every subscription is tied to this component's lifetime through AddTo.
 */
namespace Rabbit.Hall.Friend
{
	using DG.Tweening;
	using UniRx;
	using UnityEngine;

	public class FriendDetailPresenter : MonoBehaviour 
	{
		[SerializeField]
		private UIWidget _myWidget;
		[SerializeField]
		private Transform _charaDataViewRoot;
		[SerializeField]
		private UILabel _rank;
		[SerializeField]
		private GameImageView _pins;
		[SerializeField]
		private UILabel _nickname;
		[SerializeField]
		private UILabel _comment;
		[SerializeField]
		private float _openDuration;
		
		/// <summary>
		/// Holds the slide that is running so that the next open/closed toggle can kill it before
		/// starting a new one.
		/// </summary>
		private Sequence _sequence;

		public void Init(IFriendDetailOutput friendDetailOutput)
		{
			friendDetailOutput.CharaData.Subscribe(e =>
			                                       {
				// Each CharaData value loads a new CharaDataView under _charaDataViewRoot and then
				// runs its setup calls in this order.
				var charaDataView = PrefabBehaviour.Load<CharaDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, _charaDataViewRoot);
				charaDataView.InitFriend(e, false);
				charaDataView.CheckURParticle();
				charaDataView.ViewWillApper();
			}).AddTo(this);
			
			friendDetailOutput.Rank.Subscribe(e =>
			                                 {
				_rank.text = e.ToString();
			}).AddTo(this);
			
			friendDetailOutput.PinsId.Subscribe(e =>
			                                    {
				_pins.LoadItemImage(e);
			}).AddTo(this);
			
			friendDetailOutput.Nickname.Subscribe(e =>
			                                      {
				_nickname.text = e;
			}).AddTo(this);
			
			friendDetailOutput.Comment.Subscribe(e =>
			                                     {
				_comment.text = e;
			}).AddTo(this);
			
			friendDetailOutput.OnSwitchOpenedAsObservable().Subscribe(e =>
			                                                          {
				// Killing the running slide fires its OnKill, which snaps the panel to that
				// slide's target, so the new slide starts from a settled position and not from
				// partway through.
				if (_sequence != null)
				{
					_sequence.Kill(false);
				}
				
				// Opening (true) moves the panel up by the widget height and closing moves it
				// down; e.g. height 300 at y 0 opens to 300 and closes back to 0.
				var formerPositionLocalY = !e ? -_myWidget.height : _myWidget.height;
				var endLocalPositionY = transform.localPosition.y + formerPositionLocalY;

				// スライドアニメーション
				_sequence = DOTween.Sequence()
					.Join(transform.DOLocalMoveY(endLocalPositionY, _openDuration))
						.OnKill(() =>
										{
											// アニメーション終了時、移動が途中で止まらないように調整する
											var localPosition = transform.localPosition;
											localPosition.y = endLocalPositionY;
											transform.localPosition = localPosition;
										});
				_sequence.Play();
			}).AddTo(this);
		}
	}
}
