/*
 * Tracks the idols and stage items placed on the stage and checks each placement when a drag ends.
 * Init and SetChangeLocatedCount must be called before anything is added, because the drag
 * handlers call their delegates. When a drag ends, the drop position goes through the inverse
 * transform and the canLocate test. A failed drop removes the model, and that removal ends its
 * subscriptions through TakeUntil. Stage items also change a located count through the supplied
 * predicate. The class further assigns sorting order by height, spreads mode and motion changes,
 * and moves idols to random or preset standing positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class StageModel
	{
		private readonly ReactiveCollection<IdolModel> _idolModels = new ReactiveCollection<IdolModel>();
		private readonly ReactiveCollection<StageItemModel> _stageItemModels = new ReactiveCollection<StageItemModel>();
		private readonly ReactiveProperty<bool> _locating = new BoolReactiveProperty();
		private readonly ReactiveProperty<bool> _activeEffect = new ReactiveProperty<bool>();
		private readonly StageAvatarMenuModel _stageAvatarMenuModel;
		private readonly EffectModel _effectModel;

		private Predicate<Vector2> _canLocate;
		/// <summary>
		/// Called with -1 when a located item is picked up or removed and with +1 on a drop. A true
		/// result from the +1 call rejects the drop.
		/// </summary>
		private Predicate<int> _changeLocatedCount;
		private Func<Vector2> _getRandomPosition;
		private Func<Vector2, Vector2> _inverseTransformPoint;
		private Dictionary<int, Vector2[]> _standingPositions;

		public StageModel(StageAvatarMenuModel stageAvatarMenuModel, EffectModel effectModel)
		{
			_stageAvatarMenuModel = stageAvatarMenuModel;
			_effectModel = effectModel;
		}

		public IReadOnlyReactiveCollection<IdolModel> IdolModels
		{
			get { return _idolModels; }
		}

		public IReadOnlyReactiveCollection<StageItemModel> StageItemModels
		{
			get { return _stageItemModels; }
		}

		public IReadOnlyReactiveProperty<bool> Locating
		{
			get { return _locating; }
		}

		public IReadOnlyReactiveProperty<bool> ActiveEffect
		{
			get { return _activeEffect; }
		}

		public void SetChangeLocatedCount(Predicate<int> changeLocatedCount)
		{
			_changeLocatedCount = changeLocatedCount;
		}

		public void Init(Predicate<Vector2> canLocate, Func<Vector2,Vector2> inverseTransformFromPoint, Func<Vector2> getRandomPosition, Dictionary<int,Vector2[]> standingPositions)
		{
			_canLocate = canLocate;
			_getRandomPosition = getRandomPosition;
			_inverseTransformPoint = inverseTransformFromPoint;
			_standingPositions = standingPositions;
		}

		public void AddIdol(IdolModel idolModel)
		{
			// Fires only when this exact instance is removed. Every subscription below stops then,
			// so a removed model no longer touches the stage.
			var onRemove = _idolModels.ObserveRemove().Where(e => e.Value == idolModel);
			
			idolModel.SetMode(MODE.PREVIEW);
			// Skips the current value, so only later drag changes run the drop check.
			idolModel.Locating
				.SkipLatestValueOnSubscribe()
				.TakeUntil(onRemove)
				.Subscribe(e => {
					_locating.Value = e;
					// False means the drag ended: keep the idol only if the converted position
					// passes _canLocate, otherwise take it off the stage.
					if (e == false)
					{
						var position = _inverseTransformPoint(idolModel.Position.Value);
						if (_canLocate(position))
						{
							idolModel.Located.Value = true;
						}
						else
						{
							_idolModels.Remove(idolModel);
							idolModel.Located.Value = false;
						}
					}
				});
			idolModel.Focus
				.Where(e => e == true)
				.TakeUntil(onRemove)
				.Subscribe(e=>
			{
				_stageAvatarMenuModel.Open(idolModel);
			});

			// A random start position is set before the idol joins the collection.
			idolModel.SetPosition(_getRandomPosition());
			_idolModels.Add(idolModel);
		}

		public void RemoveIdol(IdolModel idolModel)
		{
			// Idols do not use the located count; only stage items change it.
			_idolModels.Remove(idolModel);
			idolModel.Located.Value = false;
		}

		public bool CanLocate(StageItemModel stageItemModel)
		{
			// Runs the same position test as a drop, but leaves the located count unchanged.
			return _canLocate(_inverseTransformPoint(stageItemModel.Position.Value));
		}

		public void AddStageItem(StageItemModel stageItemModel)
		{
			var onRemove = _stageItemModels.ObserveRemove().Where(e => e.Value == stageItemModel);
			stageItemModel.Mode = MODE.PREVIEW;
			// Unlike idols, the current Locating value arrives on subscribe. If it is already
			// false, the drop check and count change run at once, before the item is added to the
			// collection.
			stageItemModel.Locating
				.TakeUntil(onRemove)
				.Subscribe(e => {
					_locating.Value = e;
					// Picking up an item that is already located gives back its count first, so
					// the drop that follows can count it again.
					if (e && stageItemModel.Located.Value)
					{
						_changeLocatedCount(-1);
					}

					if (e == false)
					{
						var position = _inverseTransformPoint(stageItemModel.Position.Value);
						// Because of short-circuiting, the count is raised only for a valid
						// position. Either a bad position or a true result from the count
						// predicate removes the item.
						if (_canLocate(position) && _changeLocatedCount(1) == false)
						{
							stageItemModel.Located.Value = true;
						}
						else
						{
							_stageItemModels.Remove(stageItemModel);
							stageItemModel.Located.Value = false;
						}
					}
				});
			stageItemModel.OnFocus
				.Where(e => e == true)
				.TakeUntil(onRemove)
				.Subscribe(e=>
				{
					if (e)
					{
						_stageAvatarMenuModel.Open(stageItemModel);
					}
					else
					{
						_stageAvatarMenuModel.Close();
						_stageAvatarMenuModel.Untarget();
					}
				});
			_stageItemModels.Add(stageItemModel);
			
		}

		public void RemoveStageItem(StageItemModel stageItemModel)
		{
			// Gives back the count only for a located item, matching the +1 made on a successful
			// drop.
			if (stageItemModel.Located.Value)
			{
				_changeLocatedCount(-1);
			}
			_stageItemModels.Remove(stageItemModel);
			stageItemModel.Located.Value = false;
		}

		public void SetMode(MODE mode)
		{
			_idolModels.Foreach(e=> {
				e.SetMode(mode);
			});
			_stageItemModels.Foreach(e=>
			{
				e.SetMode(mode);
			});
			// Idols, stage items and the effect model all switch to the same mode.
			_effectModel.SetMode(mode);
		}

		public void SetActiveEffect(bool active)
		{
			_activeEffect.Value = active;
		}

		public void SetActiveParticle(bool active)
		{
			_stageItemModels.Foreach(e=>
			{
				e.SetActiveParticle(active);
			});
		}

		public void UpdateSortingOrder()
		{
			// Models are sorted by y from highest to lowest. Depth rises by 10 at each new y, so
			// higher models get lower orders and equal y values share one. For example, y values
			// 5, 5 and 2 get 20, 20 and 30.
			var depth = 10;
			var lastY = float.MinValue;
			_idolModels.AsSafeEnumerable().Select(e=>
				new { e.Position, e.SortingOrder})
				.Concat(_stageItemModels.AsSafeEnumerable().Select(e=>
					new { e.Position, e.SortingOrder})
				).OrderByDescending(e=>e.Position.Value.y)
				.Foreach(e=>
				{
					var position = e.Position.Value;
					if (Math.Abs(position.y - lastY) >= float.Epsilon)
					{
						depth += 10;
					}
					e.SortingOrder.Value = depth;
					lastY = e.Position.Value.y;
				});
		}

		public bool IsLiveMotion()
		{
			// True if any idol is currently in a live motion.
			return _idolModels.AsSafeEnumerable().Any(e=>e.LiveMotion);
		}

		public void SetLiveMotion(SITUATION situation, bool loop)
		{
			_idolModels.AsSafeEnumerable().Foreach(e=>
			{
				// Each idol gets the same situation and loop flag, and its skin is reset after the
				// motion is set.
				e.SetMotion(situation, loop);
                e.ResetSkin();
			});
		}

		public void RepositionIdols()
		{
			var length = _idolModels.Count;
			for (var i = 0; i< length; i++)
			{
				var idol = _idolModels[i];
				// Positions are looked up by the current idol count. For example, 3 idols use
				// _standingPositions[3][0..2], so each count needs an entry with at least that
				// many positions, or the lookup throws.
				var position = _standingPositions[length][i];
				idol.SetPosition(position);
			}
		}

		public void ResetIdolPositions()
		{
			_idolModels.Foreach(e=>
			{
				// Each idol gets its own random position from the delegate given to Init.
				e.SetPosition(_getRandomPosition());
			});
		}
	}
}
