/*
 * Creates a lesson flag: instantiates the prefab, takes its LessonFlagPresenter, builds a
 * LessonFlagModel from the lesson id, grid index and the current and next grid models, then
 * initializes the presenter with that model before returning both.
 */
using UnityEngine;

using Rabbit.Presenter.RabbitNote.Map;
using Rabbit.Model.RabbitNote.Map;

namespace Rabbit.Generator.RabbitNote.Map
{
    public class LessonFlagGenerator : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefab;

        /// <summary>
        /// LessonFlagのPresenter,Modelを生成する
        /// </summary>
        /// <param name="presenter">LessonFlagPresenter</param>
        /// <param name="model">LessonFlagModel</param>
        public void Generate(
            out LessonFlagPresenter presenter,
            out ILessonFlagModel model,
            int lesson_id,
            int grid_index,
            IGridModel gridModel,
            IGridModel nextGridModel)
        {
            var go = Instantiate(prefab);
            presenter = go.GetComponent<LessonFlagPresenter>();

            model = new LessonFlagModel(
                lesson_id, grid_index, gridModel, nextGridModel);

            // Done here so callers receive a presenter already given its model.
            presenter.Initialize(model);
        }
    }
}
