/*
 * Carries master map data, whether release is possible and the current appeal points for a release
 * modal. CallEventHandler invokes _actionHandler directly, which throws NullReferenceException if
 * nothing has subscribed.
 */
using System;

public class AppealEventMapReleaseModalDisplayOption : ModalDisplayOption
{
	public event Action _actionHandler;

	/// <summary>
	/// マスターマップ情報
	/// </summary>
	public MstEventAppealMapData _mstMapData { get; private set; }

	/// <summary>
	/// 開放可能かどうか
	/// </summary>
	public bool _isPossibleRelease { get; private set; }

	/// <summary>
	/// 現在のアピールポイント
	/// </summary>
	public int _currentAppealPt { get; private set; }

	public AppealEventMapReleaseModalDisplayOption(MstEventAppealMapData mstMapData, bool isPossibleRelease, int currentAppealPt) : base(string.Empty, false) {
		_mstMapData		 = mstMapData;
		_isPossibleRelease = isPossibleRelease;
		_currentAppealPt   = currentAppealPt;
	}

	public void CallEventHandler() {
		_actionHandler();
	}
}
