/*
 * Holds one category id and pushes that id to its subscribers, such as CategoryListModel, each
 * time NotifySelected is called.
 */
using System;
using UniRx;

namespace Rabbit.PuddingFactory.Make
{
    public class CategoryIconModel
    {
        private readonly Subject<int> _onSelectSubject = new Subject<int>();

        public CategoryIconModel(int id)
        {
            CategoryId = id;
        }

        public int CategoryId { get; private set; }
        
        public IObservable<int> OnSelectAsObservable => _onSelectSubject;

        public void NotifySelected()
        {
            _onSelectSubject.OnNext(CategoryId);
        }
    }
}
