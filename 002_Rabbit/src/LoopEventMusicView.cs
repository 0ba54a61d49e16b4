/*
 * One stage entry in the loop event list. Init keeps the list data and shows its stage number, its
 * clear badge and the music looked up by the stage group's music id; SetActive fades the entry.
 */
using UnityEngine;

public class LoopEventMusicView : BaseDataView
{
	#region SerializeField
	[SerializeField]
	private UILabel stageNumberLabel = null;

	[SerializeField]
	private MusicDataView musicDataView = null;

	[SerializeField]
	private GameObject clearObject = null;

	[SerializeField]
	private OtoAnimatedAlphaPlural alphaAnim = null;
	#endregion SerializeField


	public MstEventLoopListData MstListData { get; private set; }


	public void Init(MstEventLoopListData _mListData, bool _isClear)
	{
		this.MstListData = _mListData;

		UtilComponent.SetLabel(this.stageNumberLabel, _mListData.StageNumber);

		UtilComponent.SetActive(this.clearObject, _isClear);

		this.musicDataView.Init(Cache.mst.music[_mListData.mstEventStageGroupData.music_id]);
	}

	public void SetActive(bool isActive)
	{
		// Active dims the entry to 0.3 alpha, and inactive restores full alpha.
		this.alphaAnim.AlphaTo((isActive)? 0.3f: 1f);
	}
}
