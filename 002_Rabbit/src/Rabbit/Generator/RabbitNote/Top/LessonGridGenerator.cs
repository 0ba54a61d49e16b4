/*
 * Clones the serialized prefab and wraps the given grid status data in a new LessonGridModel. It
 * initializes the clone's LessonGridPresenter with that model and returns both through out
 * parameters.
 */
using UnityEngine;
using Rabbit.Presenter.RabbitNote.Top;
using Rabbit.Model.RabbitNote.Top;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Generator.RabbitNote.Top
{
    public class LessonGridGenerator : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefab;

        public void Generate(out LessonGridPresenter presenter, out LessonGridModel model, LessonGridStatusGroupData data)
        {
            var go = GameObject.Instantiate(prefab);
            presenter = go.GetComponent<LessonGridPresenter>();
            model = new LessonGridModel(data);
            presenter.Initialize(model);
        }
    }
}
