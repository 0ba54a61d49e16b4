/*
 * Binds the friend menu buttons to an IFriendMenuOutput. Button labels take the first value of
 * their streams, and each button's visibility follows its own boolean stream. Request, reject and
 * accept events make the grid lay out again, and a request also shows its message in a dialog. A
 * like that returns items opens one reward dialog per item, chained so that the next one opens
 * when the previous one is cancelled.
 */
namespace Rabbit.Hall.Friend
{
	using System.Collections.Generic;
	using UniRx;
	using UnityEngine;

	public class FriendMenuPresenter : MonoBehaviour
	{
		[SerializeField]
		private UIGrid _grid;
		[SerializeField]
		private UILabel _friendRequestButtonText;
		[SerializeField]
		private UILabel _friendRejectButtonText;
		[SerializeField]
		private UILabel _friendWaitButtonText;
		[SerializeField]
		private GameObject _likeButtonShadow;
		[SerializeField]
		private GameObject _friendRequestButton;
		[SerializeField]
		private GameObject _friendRejectButton;
		[SerializeField]
		private GameObject _friendWaitButton;

		public void Init(IFriendMenuOutput friendMenuOutput)
		{
			friendMenuOutput.FriendRequestButtonText.First().Subscribe(e => _friendRequestButtonText.text = e).AddTo(this);
			friendMenuOutput.FriendRejectButtonText.First().Subscribe(e => _friendRejectButtonText.text = e).AddTo(this);
			friendMenuOutput.FriendWaitButtonText.First().Subscribe(e => _friendWaitButtonText.text = e).AddTo(this);
			friendMenuOutput.IsLikeButtonShadowActive.Subscribe(_likeButtonShadow.SetActive).AddTo(this);
			friendMenuOutput.IsFriendRequestButtonActive.Subscribe(_friendRequestButton.SetActive).AddTo(this);
			friendMenuOutput.IsFriendRejectButtonActive.Subscribe(_friendRejectButton.SetActive).AddTo(this);
			friendMenuOutput.IsFriendWaitButtonActive.Subscribe(_friendWaitButton.SetActive).AddTo(this);

			
			// Empty item lists are dropped. On an error, the message is shown and OnErrorRetry
			// subscribes again, so later likes are still handled.
			friendMenuOutput.OnLikeAsObservable().Where(e => e.Count > 0).OnErrorRetry((System.Exception ex) =>
			                        {
				DialogManager.Show<MessageDialogController>().SetMessage(ex.Message);
			}).Subscribe(e =>
			                        {
				ShowLikeRewardModalRecuresively(e);
				
				// The like button shadow is turned on once the reward dialogs have started.
				_likeButtonShadow.SetActive(true);
			}).AddTo(this);

			friendMenuOutput.OnRequestAsObservable().Subscribe(e =>
			                                                 {
				                                   DialogManager.Show<MessageDialogController>().SetMessage(e);
				// Flags the grid to reposition its buttons after the request result has been
				// shown.
				_grid.repositionNow = true;
			}).AddTo(this);

			friendMenuOutput.OnRejectAsObservable().Subscribe(_ =>
						{
				_grid.repositionNow = true;
			}).AddTo(this);

			friendMenuOutput.OnAcceptAsObservable().Subscribe(_ =>
			                                                  {
				_grid.repositionNow = true;
			}).AddTo(this);
		}
		
		/// <param name="itemApiDataList">Item API data list.</param>
		/// <param name="index">Index.</param>
		private void ShowLikeRewardModalRecuresively(List<ItemApiData> itemApiDataList, int index = 0)
		{
			// Recursion stops once index passes the last item, so an empty list opens no dialog.
			if (index >= itemApiDataList.Count) {
				return;
			}
			var dialog = DialogManager.Show<LikeRewardDialog>().SetData(itemApiDataList[index]) as LikeRewardDialog;
			if (index < itemApiDataList.Count)
			{
				// Cancelling the dialog for item i opens the dialog for item i+1; e.g. three items
				// show dialogs 0, 1 and 2 one after another.
				dialog.SetCancelAction(_ =>
				{
					ShowLikeRewardModalRecuresively(itemApiDataList, ++index);
				});
			}
		}
	}
}
