namespace Rabbit.Model.Hall
{
	/// <summary>
	/// ホールヘッダーメニューのモデルインターフェイス.
	/// Callers hold the model by its class, so the interface declares no members.
	/// </summary>
	public interface IHallHeaderMenuModel
	{
	}
}
