/*
 * Carries one user mission's content data into the content-view modal; the base gets an empty
 * prefab path.
 */
using UnityEngine;

public class AppealEventContentViewModalDisplayOption : ModalDisplayOption
{
	/// <summary>
	/// ユーザーが保持しているミッションデータ
	/// </summary>
	public UserEventAppealContentData _userContentData { get; private set; }

	public AppealEventContentViewModalDisplayOption(UserEventAppealContentData userContentData) : base(string.Empty, false) {
		_userContentData  = userContentData;
	}
}
