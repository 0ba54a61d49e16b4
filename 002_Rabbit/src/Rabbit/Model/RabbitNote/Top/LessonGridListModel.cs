using UniRx;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// Has no fields, and its constructor does nothing.
	/// </summary>
	public class LessonGridListModel:ILessonGridListModel
	{
		public LessonGridListModel()
		{
		}
	}
}
