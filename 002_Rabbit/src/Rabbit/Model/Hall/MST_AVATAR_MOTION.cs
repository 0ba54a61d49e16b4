namespace Rabbit.Model.Hall
{
	/// <summary>
	/// マスタ m_avatar_motion の motion_category と situation の値（ショップのエフェクト取得用）.
	/// カテゴリは MOTION_CATEGORY と同じ番号, 状況は SITUATION の続き番号.
	/// </summary>
	public enum MST_AVATAR_MOTION
	{
		/// <summary> モーション（ホール）. </summary>
		MOTION_CATEGORY_MOTION = 1,
		/// <summary> シチュエーション（特殊）. </summary>
		MOTION_CATEGORY_SITUATION = 3,
		/// <summary> 自然体. </summary>
		SITUATION_NATURAL = 18,
		/// <summary> 疲労. </summary>
		SITUATION_FATIGUE = 19,
		/// <summary> うたた寝. </summary>
		SITUATION_DAYDREAMING = 20,
	}
}
