namespace Rabbit.Model.Hall
{
	/// <summary>
	/// アバターモーションカテゴリ（楽屋のリソース取得用）. MOTION_CATEGORY と同じ番号.
	/// </summary>
	public enum ACCESS_AVATAR_MOTION_CATEGORY
	{
		/// <summary> ユーザ配置アニメーション（装飾）. </summary>
		AVATAR_ANIMATION = 4,
	}
}
