/*
 * Shows the top stage in 3D by mirroring a StageModel's collections. Idols in the model are
 * matched by pooled transforms under the avatar root, and each is named by its AvatarItemID so it
 * can be found again when removed. Each added stage item runs an avatar activity coroutine, and
 * its results may remove the item from the model. The model's sorting order is refreshed on every
 * frame after Init.
 */
using UnityEngine;
using UniRx;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Helper.Hall.TopAndPreview;
using Rabbit.Helper.Hall;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
	/// <summary>
	/// トップの3D表示を管理する。
	/// </summary>
	public class StagePresenter : MonoBehaviour
	{
		[SerializeField] private Transform _avatarRoot;
		[SerializeField] private IdolPool _idolPool;
		[SerializeField] private StageEffector _stageEffector;
		[SerializeField] private AvatarArea _avatarArea;
		[SerializeField] private StageItemAvatarActivity _avatarActivity;
		private StageModel _stageModel;
		private readonly StageItemGenerator _stageItemGenerator = new StageItemGenerator();

		public void Init(StageModel stageModel)
		{
			_stageModel = stageModel;
			_avatarArea.Init();
			// The model is given the avatar area's placement check, position conversion, random
			// position and standing positions, so the area must be initialized first.
			_stageModel.Init(_avatarArea.CanLocate, _avatarArea.InverserTransformFromPosition, _avatarArea.GetRandomPosition, _avatarArea.GetStandingPositions());
			_idolPool.Init();
			_stageModel.IdolModels.ObserveAdd().Subscribe(e => OnAddIdol(e.Value)).AddTo(this);
			_stageModel.IdolModels.ObserveRemove().Subscribe(e => OnRemoveIdol(e.Value)).AddTo(this);
			_stageModel.StageItemModels.ObserveAdd().Subscribe(e => {
				// For each Transform the coroutine emits, the item is removed if the model cannot
				// place it and it is not being placed at that moment.
				Observable.FromMicroCoroutine<Transform>(activityObserver => _avatarActivity.CreateCorutine(activityObserver, e.Value))
					.Subscribe(tr => {
						if (!_stageModel.CanLocate(e.Value) && !e.Value.Locating.Value) {
							_stageModel.RemoveStageItem(e.Value);
						}
					}).AddTo(this);
			}).AddTo(this);
			_stageModel.StageItemModels.ObserveRemove().Subscribe(e => {
				// The activity is cleared by both the item ID and the unique number, because one
				// item ID can belong to several items.
				_avatarActivity.Remove(e.Value.AvatarItemID, e.Value.UniqueNumber);
			}).AddTo(this);
			_stageModel.Locating.Subscribe(_avatarArea.SetBlickAnimation).AddTo(this);
			_stageModel.ActiveEffect.Subscribe(_stageEffector.SetActive).AddTo(this);
		}

		private void OnAddIdol(IdolModel idolModel)
		{
			// 配置のみ
			var idol = _idolPool.Rent(idolModel);
			idol.SetParent(_avatarRoot);
			idol.gameObject.SetLayer(_avatarRoot.gameObject.layer);
			idol.localScale = Vector3.one;
			// OnRemoveIdol finds the idol again by this name.
			idol.name = idolModel.AvatarItemID.ToString();
		}

		private void OnRemoveIdol(IdolModel idolModel)
		{
			var idol = _avatarRoot.Find(idolModel.AvatarItemID.ToString());
			// The idol is detached from the avatar root before it goes back to the pool.
			idol.SetParent(null);
			_idolPool.Return(idol);
		}

		private void Update()
		{
			// Update can run before Init sets the model, so nothing happens until then.
			if (_stageModel != null) {
				_stageModel.UpdateSortingOrder();
			}
		}
	}
}
