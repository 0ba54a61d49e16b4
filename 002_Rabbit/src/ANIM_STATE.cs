using System.Text;

/// <summary>
/// 強化画面のアニメーター状態・トリガー. EnumToString gives the Animator's name for a state: the
/// member name in lowerCamel, as BaseSynthesisTopController's "isLevelUp" (IS_LEVEL_UP).
/// </summary>
public class ANIM_STATE
{
	public enum STATE
	{
		POWER_UP,			// 強化開始
		COMPOUND,			// 合成
		COMPOUND_END,		// 合成終了
		SUCCESS,			// 成功
		GREAT_SUCCESS,		// 大成功
		BRILLIANT_SUCCESS,	// 超成功
		SKIP,				// スキップ
		BACK_IMAGE_HIDE,	// 背景画像を隠す
		IS_LEVEL_UP,		// スキルレベルアップ
	}

	public const STATE POWER_UP = STATE.POWER_UP;
	public const STATE COMPOUND = STATE.COMPOUND;
	public const STATE COMPOUND_END = STATE.COMPOUND_END;
	public const STATE SUCCESS = STATE.SUCCESS;
	public const STATE GREAT_SUCCESS = STATE.GREAT_SUCCESS;
	public const STATE BRILLIANT_SUCCESS = STATE.BRILLIANT_SUCCESS;
	public const STATE SKIP = STATE.SKIP;
	public const STATE BACK_IMAGE_HIDE = STATE.BACK_IMAGE_HIDE;
	public const STATE IS_LEVEL_UP = STATE.IS_LEVEL_UP;

	/// <summary>
	/// "GREAT_SUCCESS" -> "greatSuccess".
	/// </summary>
	public static string EnumToString(STATE state)
	{
		string[] words = state.ToString().ToLower().Split('_');
		StringBuilder name = new StringBuilder(words[0]);
		for (int i = 1; i < words.Length; i++)
		{
			if (words[i].Length == 0) continue;
			name.Append(char.ToUpper(words[i][0])).Append(words[i].Substring(1));
		}
		return name.ToString();
	}
}
