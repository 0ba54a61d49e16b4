namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターアイコンリストの状態.
	/// </summary>
	public enum AvatarIconListState
	{
		/// <summary> None. </summary>
		None,
		/// <summary> アニメーション開始. </summary>
		StartAnimation,
		/// <summary> アニメーション終了. </summary>
		EndAnimation,
	}
}
