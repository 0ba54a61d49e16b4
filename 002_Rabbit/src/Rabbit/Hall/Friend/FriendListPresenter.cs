/*
 * Drives the friend list panel. Friend rows from an IFriendObjectFactory are parented into a grid,
 * and the scroll view is reset one frame later. Label texts take only the first value of their
 * streams. Visit events play a sound and move to the chosen friend's hall page. The open/closed
 * stream slides the panel by its widget height, in the same way as the detail panel.
 */
namespace Rabbit.Hall.Friend
{
	using DG.Tweening;
	using UniRx;
	using UnityEngine;

	public class FriendListPresenter : MonoBehaviour
	{
		[SerializeField]
		private UIWidget _myWidget;
		[SerializeField]
		private UILabel _listButtonText;
		[SerializeField]
		private UILabel _counterText;
		[SerializeField]
		private UILabel _randomVisitButtonText;
		[SerializeField]
		private UILabel _count;
		[SerializeField]
		private UIGrid _grid;
		[SerializeField]
		private UIScrollView _scrollView;
		[SerializeField]
		private float _openDuration;
		
		private Sequence _sequence;

		public void Init(IFriendListOutput friendListOutput, IFriendObjectFactory friendObjectFactory)
		{
			_scrollView.ResetPosition();
			// Puts the scroll view on the same layer as this panel's parent.
			_scrollView.gameObject.layer = transform.parent.gameObject.layer;

			// Do runs before Subscribe for each created row, so the grid is flagged for
			// repositioning before the child is added.
			friendObjectFactory.OnCreateAsObservable().Do(_ =>
			{
				_grid.repositionNow = true;
			}).Subscribe(e =>
			{
				_grid.AddChild(e);
				// Scale is forced back to one after the row is parented into the grid.
				e.localScale = Vector3.one;
				

			                                                  // The scroll reset is deferred by one frame, so it
			                                                  // runs after the grid has had a frame to lay out the
			                                                  // new child.
			                                                  Observable.NextFrame().First().Subscribe(_ =>
				                                                                           {
					_scrollView.ResetPosition();
				});
			}).AddTo(this);

			// First() applies only the initial value of each text stream; later values are not
			// shown.
			friendListOutput.ListButtonText.First().Subscribe(e => _listButtonText.text = e);
			friendListOutput.CounterText.First().Subscribe(e => _counterText.text = e);
			friendListOutput.RandomVisitButtonText.First().Subscribe(e => _randomVisitButtonText.text = e);
			friendListOutput.Count.First().Subscribe(e => _count.text = e.ToString());

			friendListOutput.OnVisitAsObservable().Subscribe(e =>
			                                                 {
				AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
				// The two values of the visit event are passed unchanged into the friend panel
				// option.
				var panelDisplayOption = new HallFriendPanelOption(e.Item1, e.Item2);
				var hallPageOption = new HallPageOption(panelDisplayOption);
				AppMgrs.scene.Next(hallPageOption, true);
			}).AddTo(this);
			
			friendListOutput.OnSwitchOpenedAsObservable().Subscribe(e =>
			                                                        {
				if (_sequence != null)
				{
					// Killing the old slide runs its OnKill, which snaps the panel to that slide's
					// end position before the next slide is measured.
					_sequence.Kill(false);
				}
				
				// true adds the widget height to the local y and false subtracts it; e.g. height
				// 200 at y -200 opens to 0.
				var formerPositionLocalY = !e ? -_myWidget.height : _myWidget.height;
				var endLocalPositionY = transform.localPosition.y + formerPositionLocalY;

				// スライドアニメーション
				_sequence = DOTween.Sequence()
					.Join(transform.DOLocalMoveY(endLocalPositionY, _openDuration)).OnKill(() =>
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
