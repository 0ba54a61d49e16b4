/*
 * Binds one friend entry's widgets to the reactive streams of an IFriendOutput. Each stream either
 * sets a label or switches icons, and the CharaData stream loads the character card. Every
 * subscription is tied to this GameObject through AddTo, so Init should be called once per object.
 */
namespace Rabbit.Hall.Friend
{
	using Rabbit.Model;
	using UniRx;
	using UnityEngine;

	public class FriendPresenter : MonoBehaviour
	{
		[SerializeField]
		Transform _charaDataViewRoot;

		[SerializeField]
		GameObject _friendIcon;

		[SerializeField]
		GameObject _guestIcon;

		[SerializeField]
		GameObject _updateIcon;

		[SerializeField]
		GameObject _visitingIcon;

		[SerializeField]
		GameObject _likedIcon;

		[SerializeField]
		UILabel _rank;

		[SerializeField]
		UILabel _userName;

		CharaDataView _charaDataView;

		public void Init(IFriendOutput friendOutput)
		{
			friendOutput.CharaData.Subscribe(e =>
			{
				// Each CharaData value loads a fresh card under the root and replaces the stored
				// reference. Later Visiting values act only on the card loaded last.
				this._charaDataView = PrefabBehaviour.Load<CharaDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, this._charaDataViewRoot);
				this._charaDataView.InitFriend(e);
				this._charaDataView.isDisplayCharaDetail = false;
				this._charaDataView.ViewWillApper();
				this._charaDataView.cardBoxCollider.enabled = false;
			}).AddTo(this);

			friendOutput.BeFriend.Subscribe(e =>
			{
				// The friend and guest icons always show opposite states.
				this._friendIcon.SetActive(e);
				this._guestIcon.SetActive(!e);
			}).AddTo(this);

			friendOutput.Updated.Subscribe(e => this._updateIcon.SetActive(e)).AddTo(this);

			friendOutput.Visiting.Subscribe(e =>
			{
				this._visitingIcon.SetActive(e);

				// Visiting can arrive before CharaData has loaded a card, so the shadow is only
				// switched once a card exists.
				if (this._charaDataView != null)
				{
					this._charaDataView.shadow.SetActive(e);
				}

			}).AddTo(this);

			friendOutput.Liked.Subscribe(e => this._likedIcon.SetActive(e)).AddTo(this);

			friendOutput.Rank.Subscribe(e => this._rank.text = e.ToString()).AddTo(this);

			friendOutput.UserName.Subscribe(e => this._userName.text = e).AddTo(this);
		}
	}
}
