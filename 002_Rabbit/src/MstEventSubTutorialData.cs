/// <summary>
/// サブチュートリアルデータ
/// </summary>
public class MstEventSubTutorialData : MstSubTutorialData
{
	#region Member
	public int eventId			{ get{ return (int)appData["event_id"]; } }
	public int _eventType		{ get { return (int)appData["event_type"]; } }
	/// <summary>
	/// The base panel id comes from the event_panel_id column. The constructor converts it into
	/// eventPanelId and resets the general panelId to NONE, so no ordinary panel is targeted.
	/// </summary>
	protected override int _panelId { get { return (int)appData["event_panel_id"]; } }
	public int displayTiming	{ get { return (int)appData["display_timing"]; } }
	public bool isAuto			{ get; private set; }

	/// <summary>
	/// サブチュートリアルが表示されるイベントの種類
	/// </summary>
	public APP_DEFINE.EVENT.EVENT_TYPE eventType { get; private set; }

	/// <summary>
	/// 表示されたときの要素のパネル
	/// </summary>
	public APP_DEFINE.EVENT.PANEL_ID eventPanelId { get; private set; }

	#endregion Member

	#region Function

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData"></param>
	public MstEventSubTutorialData(AppData appData)
	{
		// The row is stored before anything else because the overridden _panelId and the
		// conversions below read from it. An inactive row returns right after this, leaving every
		// converted property at its default, so isAuto stays false.
		this.appData = appData;

		// 非アクティブは取り扱わない
		if(!this.isActive) return;

		// サブチュートリアルタイプの変換
		this.subTutorialType = (APP_DEFINE.SUB_TUTORIAL.TYPE)System.Enum.ToObject(typeof(APP_DEFINE.SUB_TUTORIAL.TYPE), this._subTutorialType);

		// 表示するターゲットをなくす
		this.panelId = APP_DEFINE.PANEL_ID.NONE;

		// イベントの種類変換
		this.eventType = (APP_DEFINE.EVENT.EVENT_TYPE)System.Enum.ToObject(typeof(APP_DEFINE.EVENT.EVENT_TYPE), this._eventType);

		// 表示されたときの視聴要素パネル
		this.eventPanelId = (APP_DEFINE.EVENT.PANEL_ID)System.Enum.ToObject(typeof(APP_DEFINE.EVENT.PANEL_ID), this._panelId);

		// 自動表示
		this.isAuto = true;

		// パラメータを解析
		if(string.IsNullOrEmpty(this._param))
		{
			// パラメータの指定がない場合はデフォルトの設定を行う
			this.param = TreeData.Map;
		}
		else
		{
			// This passes '&' and '=' as separators. isAuto starts true and changes only when an
			// is_auto entry exists. That entry turns auto display off for any value other than 1.
			this.param = AppDataUtil.ConvertToAppData(this._param, "&", string.Empty, '=');

			// パラメータ内のobjectkeyに特殊パラメータを追加
			if(this.param.ContainsKey("is_auto")) this.isAuto = (int)this.param["is_auto"] == 1;
		}
	}
	#endregion Function
}
