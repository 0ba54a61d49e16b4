/*
 * Fills the map-open modal from master map data: image, opening text, name and required appeal
 * points. It wires the content-check and OK buttons to the option's callbacks. The content-check
 * button is shown only if the option asks for it, and the button grid is repositioned afterwards.
 */
using UnityEngine;

public class AppealEventMapOpenModalConteroller : ModalController
{
	/// <summary>
	/// マップ画像
	/// </summary>
	[SerializeField]
	private GameImageView _mapOpenImageView;

	/// <summary>
	/// 説明文
	/// </summary>
	[SerializeField]
	private UILabel _lblComment;

	/// <summary>
	/// 名前
	/// </summary>
	[SerializeField]
	private UILabel _lblOpenMapName;

	/// <summary>
	/// 必要アピールポイント
	/// </summary>
	[SerializeField]
	private UILabel _lblNeedAppealPt;

	/// <summary>
	/// ボタンのグリッド
	/// </summary>
	[SerializeField]
	private UIGrid _gridButton;

	/// <summary>
	/// 内容を見るボタンのオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject _objContentCheckButton;

	/// <summary>
	/// 内容を見るボタン
	/// </summary>
	[SerializeField]
	private ButtonComponent _contentCheckButton;

	/// <summary>
	///  OKボタン
	/// </summary>
	[SerializeField]
	private ButtonComponent _okButton;

	protected override void ViewActionPrep()
	{
		//開放マップ情報設定
		AppealEventMapOpenModalDisplayOption evModalDispOpt = modalDispOpt as AppealEventMapOpenModalDisplayOption;
		MstEventAppealMapData mstMapData = evModalDispOpt._mstMapData;

		//マップ画像
		_mapOpenImageView.LoadImageName(mstMapData.imageUrl, false);

		//キャッチフレーズ
		UtilComponent.SetLabel(_lblComment, mstMapData.mapOpenText);

		//開放マップ名
		UtilComponent.SetLabel(_lblOpenMapName, mstMapData.GetMapName());

		// 必要アピールポイントラベル
		UtilComponent.SetLabel(_lblNeedAppealPt, string.Format(MESSAGE_DEFINE.EVENT.APPEAL_POINT_COUNT, mstMapData.needAppealPt));

		// After either callback runs, both button fields are set to null, so later ViewActionPrep
		// calls on this instance skip wiring them again.
		if (_contentCheckButton != null)
		{
			_contentCheckButton.BtnInit(() =>
			{
				evModalDispOpt._contentCheckAction();
				_contentCheckButton = null;
				_okButton = null;
			});
		}

		if (_okButton != null)
		{
			_okButton.BtnInit(() =>
			{
				evModalDispOpt._okAction();
				_contentCheckButton = null;
				_okButton = null;
			});
		}

		//内容を確認するボタンを表示するかどうか
		UtilComponent.SetActive(_objContentCheckButton, evModalDispOpt._isViewContentButton);

		//配置を変える
		_gridButton.Reposition();

		ViewPreped();
	}
}
