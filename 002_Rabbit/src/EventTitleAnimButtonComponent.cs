/*
 * Button that loads the event title animation prefab from the event's asset bundle and shows it as
 * a dialog bound to eventId. When showConfirmDialog is set, a two-button dialog asks first, and
 * only its yes button starts the animation; otherwise the animation starts at once.
 */
using UnityEngine;

public class EventTitleAnimButtonComponent : ButtonComponent
{
	/// <summary>
	/// イベントID
	/// </summary>
	[SerializeField]
	private int eventId;

	/// <summary>
	/// 確認メッセージ
	/// </summary>
	[SerializeField]
	[TextArea]
	private string confirmMessage;

	/// <summary>
	/// 確認表示するか
	/// </summary>
	[SerializeField]
	private bool showConfirmDialog = true;

	public override void Done()
	{
		base.Done();

		// 演出表示処理
		System.Action showEventTitleAnim = () => {
			// The bundle path is the format string filled in with eventId, so each event has its
			// own bundle.
			string bundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, eventId);

			string prefabPath = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TITLE_ANIM;

			AppMgrs.assettBndle.LoadPrefab(bundlePath, prefabPath, prefab => {
				var dialog = DialogManager.Show<EventTitleAnimController>(prefab);
				dialog.SetData(eventId);
			});
		};

		// 確認ダイアログ
		if (showConfirmDialog)
		{
			DialogManager.Show<ButtonStandardDialogController>()
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetMessage(confirmMessage)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ => {
					showEventTitleAnim();
				});
		}
		else
		{
			showEventTitleAnim();
		}
	}
}
