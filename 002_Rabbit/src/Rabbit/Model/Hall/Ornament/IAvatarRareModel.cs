namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// 飾りアイテムのレア度モデルインターフェイス.
	/// Callers hold the model by its class, so the interface declares no members.
	/// </summary>
	public interface IAvatarRareModel
	{
	}
}
