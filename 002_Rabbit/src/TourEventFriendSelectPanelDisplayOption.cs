/// <summary>
/// 表示パネル引数
/// </summary>
public class TourEventFriendSelectPanelDisplayOption : LiveFriendSelectPanelDisplayOption
{
	//-------------
	#region constructor

	public TourEventFriendSelectPanelDisplayOption( APP_DEFINE.BGM_ID bgmId = APP_DEFINE.BGM_ID.NONE, bool isInitPageController = false ) : base( APP_DEFINE.BGM_ID.NONE, false, false )
	{
		// The base always gets NONE and false; the given BGM id and flag are assigned afterwards.
		setBgmId = bgmId;
		this.isInitPageController = isInitPageController;
	}

	public TourEventFriendSelectPanelDisplayOption( AppData param ) : base( param )
	{
	}
	#endregion constructor

	//-------------
	#region public
	
	/// <summary>
	/// < 今回表示するパネルIDを取得する
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId
	{
		get
		{
			return APP_DEFINE.PANEL_ID.EVENT_TOUR_FRIEND_SELECT;
		}
	}

	/// <summary>
	/// < 戻る動作を何か設定するかどうか
	/// </summary>
	public override bool HasBackAction
	{
		// Always true, so this panel always reports a back action.
		get { return true; }
	}
	#endregion public
}
