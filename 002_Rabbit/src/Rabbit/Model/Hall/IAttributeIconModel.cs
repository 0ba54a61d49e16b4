namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 属性アイコンのモデルインターフェイス.
	/// Callers hold the model by its class, so the interface declares no members.
	/// </summary>
	public interface IAttributeIconModel
	{
	}
}
