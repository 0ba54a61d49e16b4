/*
 * Holds what the map-open modal needs: master map data, the callbacks for its OK and content-check
 * buttons, and whether the content-check button is shown. All of these are set once in the
 * constructor.
 */
using System;

public class AppealEventMapOpenModalDisplayOption : ModalDisplayOption
{
	/// <summary>
	/// 👌 な感じのボタン押された時の処理
	/// </summary>
	public Action _okAction { get; private set; }

	/// <summary>
	/// マスターマップの表示データ
	/// </summary>
	public MstEventAppealMapData _mstMapData { get; private set; }

	/// <summary>
	/// 内容を確認する
	/// </summary>
	public bool _isViewContentButton { get; private set; }

	/// <summary>
	/// 内容を確認する
	/// </summary>
	public Action _contentCheckAction { get; private set; }

	public AppealEventMapOpenModalDisplayOption(MstEventAppealMapData mstMapData, Action contentCheckAction, Action okAction, bool isViewContentButton) : base(string.Empty, false) {
		_contentCheckAction = contentCheckAction;
		_okAction		    = okAction;
		_mstMapData		    = mstMapData;
		_isViewContentButton = isViewContentButton;
	}
}
