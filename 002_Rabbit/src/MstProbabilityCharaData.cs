/*
 * Holds one character entry for a paid-gacha probability display, read from a gacha group row. The
 * title and the before and after ids come from columns whose names end in index; for example,
 * index 2 reads "display_probability_chara_data_title2". index defaults to 1.
 */
using UnityEngine;

/// <summary>
/// 有償ガチャ排出割合キャラクター情報
/// </summary>
public struct MstProbabilityCharaData
{
	public MstProbabilityCharaData(
		MstGachaGroupData mstGachaGroupData, int index = 1)
	{
		title = ((string)mstGachaGroupData.appData[
			string.Format("display_probability_chara_data_title{0}", index)]);
		before = ((int)mstGachaGroupData.appData[
			string.Format("display_probability_chara_data_id_before{0}", index)]);
		after = ((int)mstGachaGroupData.appData[
			string.Format("display_probability_chara_data_id_after{0}", index)]);
	}
	public string title;
	public int before;
	public int after;
}
