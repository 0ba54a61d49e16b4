/*
 * Drives the item preview from the stream of item changes. Each non-null item stores its data,
 * sets the motion flag, clears the shadow, announces OnUpdatePreview and forces playing to true; a
 * null item announces OnEmpty instead. The motion methods turn the playing and shadow flags into
 * OnPlayMotion and OnStopMotion events for the view. Init must run before any changes are
 * observed, and UnSubscribe ends that subscription and disposes the two motion subjects.
 */
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
	public class PreviewModel : IPreviewItemModel
	{
		private readonly ReactiveProperty<bool> _isMotion = new ReactiveProperty<bool>();
		private readonly ReactiveProperty<bool> _isPlayerShadow = new ReactiveProperty<bool>();
		private readonly ReactiveProperty<bool> _playing = new ReactiveProperty<bool>();

		private readonly Subject<IPreviewItemModel> _onUpdatePreview = new Subject<IPreviewItemModel>();
		private readonly Subject<Unit> _onPlayMotion = new Subject<Unit>();
		private readonly Subject<Unit> _onStopMotion = new Subject<Unit>();
		private readonly Subject<Unit> _onEmpty = new Subject<Unit>();

		private IObservable<ItemModel> _onChangeItem;

		private readonly CompositeDisposable _disposable = new CompositeDisposable();

		private readonly IInputGuardModel _inputGuardModel;

		private ItemData _itemData;

		public PreviewModel(IObservable<ItemModel> onChangeItem, IInputGuardModel inputGuardModel)
		{
			_onChangeItem = onChangeItem;
			_inputGuardModel = inputGuardModel;
		}

		public IReadOnlyReactiveProperty<bool> IsMotion
		{
			get
			{
				return _isMotion;
			}
		}

		public IReadOnlyReactiveProperty<bool> IsPlayerShadow
		{
			get
			{
				return _isPlayerShadow;
			}
		}

		public IReadOnlyReactiveProperty<bool> Playing
		{
			get
			{
				return _playing;
			}
		}

		public IObservable<IPreviewItemModel> OnUpdatePreview
		{
			get
			{
				return _onUpdatePreview;
			}
		}

		public IObservable<Unit> OnPlayMotion
		{
			get
			{
				return _onPlayMotion;
			}
		}

		public IObservable<Unit> OnStopMotion
		{
			get
			{
				return _onStopMotion;
			}
		}

		public IObservable<Unit> OnEmpty
		{
			get
			{
				return _onEmpty;
			}
		}

		public ItemData ItemData
		{
			get
			{
				return _itemData;
			}
		}

		/// <summary>
		/// Depends on ItemData, which stays null until the first non-null item arrives.
		/// </summary>
		public bool IsIdol
		{
			get
			{
				return ItemData.Category == (int)CATEGORY.Idol;
			}
		}

		public void Init()
		{
			_onChangeItem.Subscribe(e => {
					if (e == null)
					{
						_onEmpty.OnNext(Unit.Default);
						return;
					}
					_itemData = e.ItemData;
					// Force-notifies so that views react even when consecutive items share the
					// same flag value.
					_isMotion.SetValueAndForceNotify(e.ItemData.MotionFlg);
					_isPlayerShadow.Value = false;
					_onUpdatePreview.OnNext(this);
					_playing.SetValueAndForceNotify(true);
			}).AddTo(_disposable);
		}

		/// <summary>
		/// Casts the guard to a writable ReactiveProperty. A true guard blocks input, so passing
		/// enabled as false turns the guard on.
		/// </summary>
		public void SetTouchEnabled(bool enabled)
		{
			((ReactiveProperty<bool>)_inputGuardModel.Guard).Value = !enabled;
		}

		public void InitMotion()
		{
			if (_isMotion.Value && !IsIdol)
			{
				PlayMotion();
			}
		}

		public void SwitchMotion()
		{
			// Idols always stay playing, because IsIdol makes the new value true; the toggle only
			// applies to other categories.
			_playing.SetValueAndForceNotify(IsIdol || !_playing.Value);
			if (_playing.Value)
			{
				PlayMotion();
			}
			else
			{
				StandbyMotion();
			}
		}

		public void PlayMotion()
		{
			// The player shadow is shown only while a non-idol motion plays.
			_isPlayerShadow.Value = !IsIdol;
			_onPlayMotion.OnNext(Unit.Default);
		}

		public void StandbyMotion()
		{
			_isPlayerShadow.Value = false;
			_onStopMotion.OnNext(Unit.Default);
		}

		public void UnSubscribe()
		{
			_disposable.Dispose();
			_onPlayMotion.Dispose();
			_onStopMotion.Dispose();
		}
	}
}
