namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// レッスングリッド一覧のモデルインターフェイス.
	/// Callers hold the model by its class, so the interface declares no members.
	/// </summary>
	public interface ILessonGridListModel
	{
	}
}
