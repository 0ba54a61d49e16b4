namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// 飾りアイテム一覧のモデルインターフェイス.
	/// Callers hold the model by its class, so the interface declares no members.
	/// </summary>
	public interface IAvatarItemListModel
	{
	}
}
