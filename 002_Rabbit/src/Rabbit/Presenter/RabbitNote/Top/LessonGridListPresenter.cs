using UnityEngine;

namespace Rabbit.Presenter.RabbitNote.Top
{
    using Manager;

    /// <summary>
    /// Holds no behaviour; kept as a component on the lesson cell list.
    /// </summary>
    public class LessonGridListPresenter : MonoBehaviour
    {

    }
}
