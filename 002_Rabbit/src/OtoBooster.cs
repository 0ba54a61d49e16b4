using UnityEngine;

/// <summary>
/// ブースター.
/// </summary>
public class OtoBooster : ScriptableObject
{
	/// <summary>
	/// ブースタ効果種別.
	/// </summary>
	public enum TYPE
	{
		NONE = 0,	// 効果なし.
		BAD_AS_COMBO_IN_FEVER,	// フィーバー中にBAD表示をコンボに数える.
		ATTRIB_MARKER_OCCURRENCE,	// 属性音符出現.
		GAUGE_INCREMENT_IN_FEVER,	// フィーバー中ゲージ増加.
		SCORE_INCREMENT_IN_FEVER,	// フィーバー中スコア上昇.

		/// <summary>
		/// SIZE is a count of the real types, not an effect type.
		/// </summary>
		SIZE
	};
	public TYPE Type;	// ブースタ効果.
	public string Comment;	// スキル発動中表示用文字列.
	public float Factor = 1;
}
