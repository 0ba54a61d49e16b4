using System.Collections;
using System.Collections.Generic;

/// <summary>
/// キャラ一覧のソート・絞り込み条件
/// ソートダイアログと一覧の間で受け渡す
/// </summary>
public struct CharaSortParam
{
	/// <summary>
	/// 優先ソートタイプ
	/// </summary>
	public APP_DEFINE.SORT.CARD_SORT_TYPE priorityType;

	/// <summary>
	/// ソートタイプ
	/// </summary>
	public APP_DEFINE.SORT.CARD_SORT_TYPE sortType;

	/// <summary>
	/// 表示する項目のソートタイプ（NOTの場合はsortTypeを表示）
	/// </summary>
	public APP_DEFINE.SORT.CARD_SORT_TYPE displayType;

	/// <summary>
	/// フィルタータイプ
	/// </summary>
	public APP_DEFINE.SORT.CARD_FILTER_TYPE filterType;

	/// <summary>
	/// フィルター対象のキャラフィルターIDリスト
	/// </summary>
	public ArrayList charaFilterIds;

	/// <summary>
	/// スキルソートタイプ
	/// </summary>
	public List<int> skillSortTypes;
}
