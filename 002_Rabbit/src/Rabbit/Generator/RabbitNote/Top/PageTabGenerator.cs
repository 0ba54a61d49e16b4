/*
 * Spawns a page tab from the prefab, builds its model for the given board and list model, and
 * binds that model to the tab's presenter before returning both.
 */
using Rabbit.Model.RabbitNote.Top;
using Rabbit.Presenter.RabbitNote.Top;
using UnityEngine;

namespace Rabbit.Generator.RabbitNote.Top
{
    public class PageTabGenerator : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefab;

        public void Generate(out PageTabPresenter presenter, out PageTabModel model, IPageTabListModel listModel, int boardId, bool isNew)
        {
            var go = Instantiate(prefab);
            presenter = go.GetComponent<PageTabPresenter>();
            model = new PageTabModel(boardId, isNew, listModel);
            presenter.Initialize(model);
        }
    }
}
