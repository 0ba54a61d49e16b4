/*
 * Builds the pudding item grid from the model's list stream and plays the selection effects. Each
 * new list replaces the whole grid. Old children are told ViewWillDestroy and removed, one
 * presenter is loaded per model, and then the grid is laid out and the scroll view reset.
 * Selecting a main pudding and selecting an item both start every particle system and fire the
 * equip trigger.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory.Make
{
    public class PuddingItemListPresenter : MonoBehaviour
    {
        [SerializeField] private GameObject _puddingItemPrefab;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private UIGrid _grid;
        [SerializeField] private GameObject _puddingItemListObject;
        [SerializeField] private Animator _animator;

        [SerializeField] private List<ParticleSystem> _particles;

        public void Init(PuddingItemListModel itemListmodel, MenuModel menuModel)
        {
            menuModel.DisplayUIAsObservable.Subscribe(_puddingItemListObject.SetActive).AddTo(this);
            itemListmodel.PuddingItemModels.Subscribe(AddPuddingItem).AddTo(this);

            itemListmodel.OnSelectMainPuddingSubjectAsObservable
                .Do(_ =>
                {
                    // Do runs before the subscriber, so the particles start before the equip
                    // trigger is set.
                    _particles.ForEach(e => e.Play());
                })
                .Subscribe(_ =>
                {
                    _animator.SetTrigger("equip");
                })
                .AddTo(this);

            itemListmodel.OnSelectItemSubjectAsObservable
                .Do(_ =>
                {
                    _particles.ForEach(e => e.Play());
                })
                .Subscribe(_ =>
                {
                    _animator.SetTrigger("equip");
                }).AddTo(this);
        }

        private void AddPuddingItem(List<PuddingItemModel> puddingItemModels)
        {
            // A null list leaves the current grid as it is.
            if (puddingItemModels == null)
            {
                return;
            }

            _grid.GetChildList().ForEach(e =>
            {
                e.GetComponent<PuddingItemPresenter>().ViewWillDestroy();
                _grid.RemoveChild(e);
            });

            foreach (var puddingItemModel in puddingItemModels)
            {
                // Each instance is parented to the grid and named after its ItemId, so Reposition
                // below lays it out with the others.
                var presenter = PrefabBehaviour.Load<PuddingItemPresenter>(PREFAB_PATH.PARTS.PUDDING_FACTORY.PUDDING_ITEM, _grid.transform, puddingItemModel.ItemId.ToString());
                presenter.Init(puddingItemModel);
                presenter.ViewWillApper();
            }

            _grid.Reposition();
            _scrollView.ResetPosition();
        }
    }
}
