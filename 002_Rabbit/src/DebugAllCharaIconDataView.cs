/// <summary>
/// デバッグメニューのキャラアイコン一覧の画像のPrefabController
/// </summary>

using UnityEngine;

/// <summary>
/// A row in the debug character icon list, showing a character's icon, id and style id.
/// </summary>
public class DebugAllCharaIconDataView : BaseDataView {

	public GameImageView iconImageView;

	/// <summary>
	/// Copied from charaData in Init and used to load the icon.
	/// </summary>
	int charaId;
	public MstCharaData charaData;

	public UILabel lblCharaIdLabel;
	public UILabel lblCharaStyleIdLabel;

	public GameObject objNoData;

	public ButtonComponent buttonComponent;

	/// <summary>
	/// キャラアイコンの表示およびデータの設定
	/// </summary>
	/// <param name="charaData">キャラデータ</param>

	public void Init(MstCharaData charaData){

		this.charaData = charaData;

		this.charaId = charaData.charaId;

		iconImageView.LoadCharaImage ((int)this.charaId);

		UtilComponent.SetLabel (lblCharaIdLabel, this.charaId.ToString ());
		UtilComponent.SetLabel (lblCharaStyleIdLabel, this.charaData.charaStyleId.ToString ());

		// charaEpisode is keyed by style id; without an entry the button is disabled and the
		// no-data marker is shown.
		if(!Cache.mst.charaEpisode.ContainsKey(charaData.charaStyleId)) {
			buttonComponent.enabled = false;
			UtilComponent.SetActive (objNoData, true);
		} else {
			buttonComponent.enabled = true;
			UtilComponent.SetActive (objNoData, false);
		}
	}
}
