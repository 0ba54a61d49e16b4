/*
 * Empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace Rabbit.Presenter.RabbitNote.Top
{

    public class LessonGridListPresenter : MonoBehaviour
    {

    }
}
