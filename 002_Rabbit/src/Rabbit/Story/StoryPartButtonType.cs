namespace Rabbit.Story
{
	/// <summary>
	/// ストーリー項目のボタン種類(アニメーターの ButtonType に入れる値).
	/// 読むボタンは 1 (StoryDataView と同じ).
	/// </summary>
	public enum StoryPartButtonType
	{
		/// <summary>ライブ(解放前)</summary>
		Live = 0,
		/// <summary>読む</summary>
		Read = 1,
	}
}
