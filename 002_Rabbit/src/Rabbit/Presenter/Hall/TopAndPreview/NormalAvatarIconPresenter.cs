/*
 * Drives one non-idol avatar item icon. Init stores the model and a rarity-star pool, reads
 * category, rarity and name once, and keeps the grey tint and new mark in step with the model. A
 * click plays a sound and toggles placement, and a long press opens the detail at this icon's X.
 * The model's Init runs only after all subscriptions are in place. Unsubscribe calls the model's
 * Unsbscribe and clears the stored subscriptions.
 */
using UniRx;
using UnityEngine;
using System.Linq;
using Rabbit.Model.Hall;
using System.Collections;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.TopAndPreview;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
	public class NormalAvatarIconPresenter : MonoBehaviour
	{
		#region Field
		[SerializeField]
		private UIDragScrollView _dragScrollView = null;

		[SerializeField]
		private GameImageView _avatarIcon = null;

		[SerializeField]
		private BoxCollider _collider = null;

		[SerializeField]
		private UILabel _name = null;

		[SerializeField]
		private UIGrid _grid = null;

		[SerializeField]
		private GameObject _newMark = null;

		[SerializeField]
		private AvatarIconEventTrigger _avatarIconEventTrigger = null;

		/// <summary>
		/// Comes in through Init rather than being set in the inspector.
		/// </summary>
		private RarePool _rarePool = null;

		private NormalAvatarIconModel _normalAvatarIconModel = null;

		private readonly CompositeDisposable _disposables = new CompositeDisposable();
		#endregion

		#region Method
		public void Init(NormalAvatarIconModel normalAvatarIconModel, RarePool rarePool)
		{
			_normalAvatarIconModel = normalAvatarIconModel;
			_rarePool = rarePool;

			_normalAvatarIconModel.CategoryData.First().Subscribe(e => 
			{
				UpdateTexture(e);
			});

			_normalAvatarIconModel.Rare.First().Subscribe(e => 
			{
				StartCoroutine(OnRareChangedCoroutine(e));
			});

			_normalAvatarIconModel.Name.First().Subscribe(s =>
			{
				_name.text = s;
			});
			
			_normalAvatarIconModel.Located.Subscribe(b =>
			{
				// Placed items are tinted grey, others drawn white.
				_avatarIcon.texture.color = b ? Color.gray : Color.white;
			}).AddTo(_disposables);

			_normalAvatarIconModel.NewFlg.Subscribe(e => 
			{
				_newMark.SetActive(e);
			}).AddTo(_disposables);

			// Stream from AvatarIconEventTrigger
			_avatarIconEventTrigger.OnScrollAsObservable.Subscribe(e =>
			{
				_dragScrollView.enabled = e;
			}).AddTo(_disposables);

			_avatarIconEventTrigger.OnClickAsObservable.Subscribe(_ =>
			{
				AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.HALL_LOCATED);
				_normalAvatarIconModel.ToggleLocated();
			}).AddTo(_disposables);
			
			_avatarIconEventTrigger.OnLongPressAsObservable.Subscribe(_ =>
			{
				_normalAvatarIconModel.OpenDetail(transform.position.x);
			}).AddTo(_disposables);

			// Runs after the subscriptions, so changes the model makes during its Init reach them.
			_normalAvatarIconModel.Init();
		}

		private void UpdateTexture(CategoryData categoryData)
		{
			var category = categoryData.Category;

			// Only these six stage and decoration categories load an image, built from the hall
			// avatar item icon format and the model's AvatarItemID. Any other category leaves the
			// icon unchanged.
			switch(category)
			{
			case CATEGORY.Background:
			case CATEGORY.StageWall:
			case CATEGORY.StageRoof:
			case CATEGORY.Frame:
			case CATEGORY.Effect:
			case CATEGORY.StageSticker:
				{
					var resoucePath = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON], _normalAvatarIconModel.AvatarItemID);
					_avatarIcon.LoadImageName(resoucePath);
				}
				break;
			}
		}

		private IEnumerator OnRareChangedCoroutine(int rare)
		{
			// On a first build the grid is empty, so clearing and its frame wait are skipped and
			// stars are added at once.
			if(_grid.GetChildList().Count > 0)
			{
				_grid.GetChildList().ForEach(e =>
				{
					_grid.RemoveChild(e);
					_rarePool.Return(e);
				});
				yield return null;
			}
			
			for(var i = 0; i < rare; i++)
			{
				var rareIcon = _rarePool.Rent();
				_grid.AddChild(rareIcon);
				rareIcon.localScale = Vector3.one;
			}

			// One frame passes before Reposition, with no hide/show toggle as the detail panels
			// use.
			yield return null;
			_grid.Reposition();
		}

		public void Unsubscribe()
		{
			_normalAvatarIconModel.Unsbscribe();
			_disposables.Clear();
		}
		#endregion
	}
}
