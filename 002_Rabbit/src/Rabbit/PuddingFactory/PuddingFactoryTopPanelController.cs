/*
 * Downloads the factory's resources during preparation and finishes preparing whether or not the
 * download succeeds. On appearance it builds the models in dependency order (category list, item
 * list, colour palette, pudding, then menu), gives each to its presenter, and only then starts the
 * pudding at the current category and forces a category change. OnDestroy unsubscribes the four
 * models it built, provided appearance ever ran.
 */
using System.Collections.Generic;
using System.Linq;
using Rabbit.PuddingFactory.Make;
using UniRx;
using UnityEngine;

namespace Rabbit.PuddingFactory
{
    /// <summary>
    /// ぷりんくり☆ふぁくとりーTOP: 作成画面のModelとPresenterをつなぐ
    /// </summary>
    public class PuddingFactoryTopPanelController : PanelController
    {
        [Header("Presenters")]
        [SerializeField] private MenuPresenter _menuPresenter;
        [SerializeField] private CategoryListPresenter _categoryListPresenter;
        [SerializeField] private CategoryIconPresenter[] _categoryIconPresenters;
        [SerializeField] private PuddingItemListPresenter _puddingItemListPresenter;
        [SerializeField] private ColorPalletPresenter _colorPalletPresenter;
        [SerializeField] private ColorPresenter[] _colorPresenters;
        [SerializeField] private PuddingPresenter _puddingPresenter;

        /// <summary>カラーパレットの色(_colorPresentersと同じ並び)</summary>
        [SerializeField] private List<string> _hexColorList;

        private readonly PuddingFactoryMakeRepository _repository = new PuddingFactoryMakeRepository();

        private CategoryListModel _categoryListModel;
        private PuddingItemListModel _puddingItemListModel;
        private ColorPalletModel _colorPalletModel;
        private PuddingModel _puddingModel;

        protected override void ViewActionPrep()
        {
            // Both outcomes call ViewPreped, so a failed download does not stall the panel; the
            // failure is only flagged through SetError.
            Observable.FromCoroutine<Unit>(_repository.DownloadResourceCoroutine)
                .Subscribe(_ => ViewPreped(), _ =>
                {
                    AppMgrs.page.SetError();
                    ViewPreped();
                }).AddTo(this);
        }

        protected override void ViewActionWillApper()
        {
            // カテゴリー0はぷりん本体のパーツ、以降はマスターの並び順
            var categoryIconModels = new List<CategoryIconModel> { new CategoryIconModel(0) };
            // Icon models follow SortNo after category 0, so _categoryIconPresenters needs one
            // more element than the category master has entries.
            categoryIconModels.AddRange(Cache.mst.PuddingFactoryCategory.Values.OrderBy(e => e.SortNo).Select(e => new CategoryIconModel(e.CategoryId)));

            _categoryListModel = new CategoryListModel(categoryIconModels);
            _puddingItemListModel = new PuddingItemListModel(_categoryListModel);
            // The item list and palette need each other, so the palette is passed to the item list
            // after both exist.
            _colorPalletModel = new ColorPalletModel(_puddingItemListModel, _categoryListModel);
            _puddingItemListModel.SetColorPalletModel(_colorPalletModel);
            // The loop below indexes _colorPresenters by ColorModelList, so there must be at least
            // as many colour presenters as palette colours.
            _colorPalletModel.InitColors(_hexColorList);
            _puddingModel = new PuddingModel(_puddingItemListModel, _colorPalletModel, _categoryListModel);
            var menuModel = new MenuModel(_puddingModel, _categoryListModel);

            _menuPresenter.Init(menuModel);
            _categoryListPresenter.Init(_categoryListModel, menuModel);
            for (var i = 0; i < categoryIconModels.Count; i++)
            {
                _categoryIconPresenters[i].Init(categoryIconModels[i]);
            }
            _puddingItemListPresenter.Init(_puddingItemListModel, menuModel);
            _colorPalletPresenter.Init(_colorPalletModel);
            for (var i = 0; i < _colorPalletModel.ColorModelList.Count; i++)
            {
                _colorPresenters[i].Init(_colorPalletModel.ColorModelList[i]);
            }
            _puddingPresenter.Init(_puddingModel);

            // Started only after every presenter is bound.
            _puddingModel.Init(_categoryListModel.CurrentCategoryId);
            _categoryListModel.ForceCategoryChange();

            ViewDidApper();
        }

        public override void OnDestroy()
        {
            // _puddingModel is assigned after the other three models, so a non-null value means
            // all four were built.
            if (_puddingModel != null)
            {
                _puddingModel.Unsubscribe();
                _colorPalletModel.Unsubscribe();
                _puddingItemListModel.Unsubscribe();
                _categoryListModel.Unsubscribe();
            }
        }
    }
}
