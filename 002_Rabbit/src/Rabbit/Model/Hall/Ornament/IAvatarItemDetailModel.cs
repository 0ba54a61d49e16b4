namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// 飾りアイテム詳細のモデルインターフェイス.
	/// Callers hold the model by its class, so the interface declares no members.
	/// </summary>
	public interface IAvatarItemDetailModel
	{
	}
}
