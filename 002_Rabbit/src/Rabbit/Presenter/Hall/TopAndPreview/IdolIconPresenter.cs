/*
 * Drives one idol icon in the hall list. Init starts the model, reads its category and name once,
 * and keeps the check mark, new mark and grey tint in step with the model's flags. It also
 * forwards gestures from the event trigger: a long press opens the detail at this icon's world X,
 * and drag-up, drag and drag-end become the start, move and end of an avatar move. All
 * subscriptions except the one-shot First reads go into _disposables. Unsubscribe clears them
 * after telling the model to unsubscribe.
 */
using System;
using UniRx;
using Rabbit.Model.Hall;
using UnityEngine;
using System.Linq;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.TopAndPreview;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
	public class IdolIconPresenter : MonoBehaviour
	{
		#region Field
		[SerializeField]
		private GameImageView _icon = null;

		[SerializeField]
		private UILabel _name = null;

		[SerializeField]
		private GameObject _checkMark = null;

		[SerializeField]
		private UIDragScrollView _dragScrollView = null;

		[SerializeField]
		private GameObject _newMark = null;

		[SerializeField]
		private AvatarIconEventTrigger _avatarIconEventTrigger = null;

		private IdolIconModel _idolIconModel = null;

		private readonly CompositeDisposable _disposables = new CompositeDisposable();
		#endregion

		#region Method
		public void Init(IdolIconModel idolIconModel)
		{	
			_idolIconModel = idolIconModel;
			_idolIconModel.Init();

			_idolIconModel.CategoryData.First().Subscribe(e => 
			{
				OnCategoryDataChanged(e);
			});

			_idolIconModel.Name.First().Subscribe(e => 
			{
				_name.text = e;
			});

			_idolIconModel.Selected.Subscribe(e => 
			{
				_checkMark.SetActive(e);

				// While the idol is flagged new, selecting it hides the new mark and deselecting
				// shows it again. When it is not flagged, selection leaves the mark alone.
				if(_idolIconModel.NewFlg.Value)
				{
					_newMark.SetActive(!e);
				}
			}).AddTo(_disposables);
			
			_idolIconModel.Located.Subscribe(e => 
			{
				// Located idols are tinted grey, others drawn white.
				_icon.texture.color = e ? Color.gray : Color.white;
			}).AddTo(_disposables);

			_idolIconModel.Focus.Subscribe(e => 
			{
				// Focus and Selected both write the check mark, so whichever changed last decides
				// it.
				_checkMark.SetActive(e);
			}).AddTo(_disposables);

			_idolIconModel.NewFlg.Subscribe(e => 
			{
				_newMark.SetActive(e);
			}).AddTo(_disposables);

			//Stream from avatarIconEventTrigger
			_avatarIconEventTrigger.OnScrollAsObservable.Subscribe(e =>
			{
				// The trigger's scroll stream switches the list's drag scrolling on or off.
				_dragScrollView.enabled = e;
			}).AddTo(_disposables);

			_avatarIconEventTrigger.OnLongPressAsObservable.Subscribe(_ =>
			{
				_idolIconModel.OpenDetail(transform.position.x);
			}).AddTo(_disposables);
			
			_avatarIconEventTrigger.OnDragUpAsObservable.Subscribe(e =>
			{
				OnDragUpFromEventTrigger();
			}).AddTo(_disposables);

			_avatarIconEventTrigger.OnDragAsObservable.Subscribe(e =>
			{
				OnDragFromEventTrigger(e);
			}).AddTo(_disposables);

			_avatarIconEventTrigger.OnDragEndAsObservable.Subscribe(_ =>
			{
				OnDragEndFromEventTrigger();
			}).AddTo(_disposables);
		}

		private void OnCategoryDataChanged(CategoryData categoryData)
		{	
			// The image is found through the avatar item master. The item ID gives a chara profile
			// ID, which fills the hall idol icon filename format.
			var avatar_id = Cache.mst.AvatarItem[categoryData.AvatarItemId].CharaProfileID;

			var resoucePath = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_IDOL_ICON], avatar_id);

			_icon.LoadImageName(resoucePath);
		}

		private void OnDragUpFromEventTrigger()
		{
			_idolIconModel.StartMoveAvatar();
		}

		private void OnDragFromEventTrigger(Vector2 delta)
		{
			_idolIconModel.MoveAvatar(delta);
		}

		private void OnDragEndFromEventTrigger()
		{
			_idolIconModel.EndMoveAvatar();
		}

		public void Unsubscribe()
		{
			_idolIconModel.Unsubscribe();
			_disposables.Clear();
		}
		#endregion
	}
}
