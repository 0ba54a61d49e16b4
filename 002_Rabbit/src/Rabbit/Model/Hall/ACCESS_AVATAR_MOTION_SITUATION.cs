namespace Rabbit.Model.Hall
{
	/// <summary>
	/// アバターモーション状況（楽屋のリソース取得で除外するもの）. SITUATION の続き番号.
	/// </summary>
	public enum ACCESS_AVATAR_MOTION_SITUATION
	{
		/// <summary> キャラ：おまかせ. </summary>
		AVATAR_CHARA_LET_ME_DO_IT = 21,
		/// <summary> キャラ：アバター登場. </summary>
		AVATAR_CHARA_AVATAR_ENTRANCE = 22,
		/// <summary> キャラ：アシストアタック. </summary>
		AVATAR_CHARA_ASSIST_ATTACK = 23,
	}
}
