using UnityEngine;

/// <summary>
/// 特殊ノーツ（フリックのみ、ダイヤフリックのみ、などデフォ以外のノーツ）を指定回数だけ
/// 所定の種類をシャッフルして提供する。
/// </summary>
public class OtoSpecialMarkerObserver {
	/// <summary>
	/// Remaining count; getMarker decrements it even past zero, so callers must check it.
	/// </summary>
	public int makeNum;
	protected OtoAttribute attribute;
	/// <summary>
	/// num回だけattribute.ATTRIBの（基本的に）同じ色を
	/// meter回ゲットできるObserver。
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="attrib">Attrib.</param>
	public OtoSpecialMarkerObserver(int num, OtoAttribute attrib) {
		makeNum = num;
		attribute = attrib;
	}
	public OtoAttribute getMarker() {
		makeNum--;
		return attribute;
	}
}
