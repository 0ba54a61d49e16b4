/// <summary>
/// ブローチスキルの表示用データ（アクティブスキル・パッシブスキル共通）
/// </summary>
public interface IBroochSkillViewData
{
	//! 名前.
	string Name { get; }

	//! 説明.
	string Comment { get; }

	//! 長い説明.
	string DetailComment { get; }
}
