/*
 * Tracks which category is current and whether the category list is open, subscribing to every
 * CategoryIconModel passed in. A selection while the list is closed only opens it. A selection
 * while it is open emits the new id, stores it and closes the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UniRx;

namespace Rabbit.PuddingFactory.Make
{
    public class CategoryListModel
    {
        private readonly List<CategoryIconModel> _categoryIconModelList;
        
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        private readonly ReactiveProperty<bool> _opened = new ReactiveProperty<bool>();
        private readonly Subject<int> _onCategoryChangeSubject = new Subject<int>();

        private int _currentCategoryId;
        
        public CategoryListModel(List<CategoryIconModel> list)
        {
            _categoryIconModelList = list;
            _currentCategoryId = 0;

            foreach (var model in _categoryIconModelList)
            {
                // Example: the list is closed and icon 3 is selected, so the list opens with no
                // change. Icon 5 is selected next, so 5 is emitted and becomes current, and the
                // list closes. Subscribers reading CurrentCategoryId during the emit still see the
                // previous id, because the id is stored after OnNext.
                model.OnSelectAsObservable.Subscribe(categoryId =>
                {
                    if (_opened.Value)
                    {
                        _onCategoryChangeSubject.OnNext(categoryId);
                        _currentCategoryId = categoryId;
                    }

                    _opened.Value = !_opened.Value;
                }).AddTo(_disposables);
            }
        }

        public IReadOnlyReactiveProperty<bool> Opened => _opened;
        public IObservable<int> OnCategoryChangeAsObservable => _onCategoryChangeSubject;
        public int CurrentCategoryId => _currentCategoryId;

        public void SetOpened(bool opened)
        {
            _opened.SetValueAndForceNotify(opened);
        }

        public void ForceCategoryChange()
        {
            _onCategoryChangeSubject.OnNext(_currentCategoryId);
        }

        public int GetCurrentCategoryIndex()
        {
            // First throws InvalidOperationException if no icon has the current id, for instance
            // while the id is still the initial 0 and no icon has id 0.
            var model = _categoryIconModelList.First(e => e.CategoryId == _currentCategoryId);
            return _categoryIconModelList.IndexOf(model);
        }

        public void Unsubscribe()
        {
            _disposables.Clear();
            _disposables.Dispose();
        }
    }
}
