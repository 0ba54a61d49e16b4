namespace Rabbit.Model.Hall.Ornament
{
	/// <summary>
	/// 飾り画面サイドメニューのモデルインターフェイス.
	/// Callers hold the model by its class, so the interface declares no members.
	/// </summary>
	public interface IOrnamentSideMenuModel
	{
	}
}
