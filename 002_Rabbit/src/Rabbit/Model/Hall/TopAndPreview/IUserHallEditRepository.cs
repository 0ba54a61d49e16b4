using UniRx;

/// <summary>
/// 色んなアバター表示をホール画面に編集.
/// </summary>
namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// ユーザーホール編集情報の設定インターフェイス.
	/// </summary>
	public interface IUserHallEditRepository
	{
		/// <summary>
		/// レスポンスを取得.
		/// </summary>
		/// <param name="slotNumber">スロット番号.</param>
		/// <param name="slotName">スロット名.</param>
		/// <param name="jsonString">JSONに変換した文字列.</param>
		/// <returns>ユーザーホール編集情報の設定レスポンス.</returns>
		IObservable<UserHallEditSetResponse> GetResponse(int slotNumber, string slotName, string jsonString);
	}
}
