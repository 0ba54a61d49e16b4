/*
 * Debug panel for switching app configuration at runtime. Each button handler writes a setting
 * into the AppKvsDebug store. SetConfig then resets and re-initializes APP_CONFIG and rewrites the
 * label with the resulting values. Server changes also reboot the app through SetConfig, while the
 * thread handlers call Reboot themselves before SetConfig.
 */
using UnityEngine;

using static APP_DEFINE;

public class DebugConfigPanelController : PanelController
{
	
	#region UI
	public GameObject	btns;
	public UILabel		lblConfig;

	#endregion
	
	#region kvs
	private static	AppKvsDebug	kvsDebug { get { return AppKvsDebug.instance; } }
	#endregion

	#region PanelBehaviour method

	/// <summary>
	/// The label is filled before the base appearance handling runs.
	/// </summary>
	protected override void ViewActionWillApper() { SetLblConig(); base.ViewActionWillApper(); }

	private void SetLblConig()
	{
		// Shows the values APP_CONFIG holds after its last Init, not the stored settings directly.
		string outString = string.Format( "SERVER:{0}, LOG_FILE:{1}, LOG_ALL:{2}, THREAD:{3}"
									, APP_CONFIG.SERVER_TYPE, APP_CONFIG.IS_DEBUG_LOG_FILE, APP_CONFIG.IS_LOG_ALL, APP_CONFIG.IS_USE_THREAD );
		UtilComponent.SetLabel ( lblConfig, outString );
	}
	private void SetConfig( bool isReboot = false )
	{
		// Reset must come before Init so the re-read picks up the values just written to the
		// store; the label is refreshed after that, and a reboot, if asked for, comes last.
		APP_CONFIG.Reset();
		APP_CONFIG.Init();

		SetLblConig();

		if( isReboot ){
			AppMgrs.app.Reboot();
		}
	}
     
	#endregion

	#region server
	public void OnServerTypeProd() 	{	ChangeServerType( ACCESS.SERVER_TYPE.PRODUCT );	}
	public void OnServerTypeStg()	{	ChangeServerType( ACCESS.SERVER_TYPE.STG ); }
	public void OnServerTypeDev01()	{	ChangeServerType( ACCESS.SERVER_TYPE.DEV01 );}
	public void OnServerTypeDev02()	{	ChangeServerType( ACCESS.SERVER_TYPE.DEV02 );}
	public void OnServerTypeDev03()	{	ChangeServerType( ACCESS.SERVER_TYPE.DEV03 );}
	public void OnServerTypeDev04()	{	ChangeServerType( ACCESS.SERVER_TYPE.DEV04 );}
	public void OnServerTypeDev05()	{	ChangeServerType( ACCESS.SERVER_TYPE.DEV05 );}
	public void OnServerTypeReset() 
	{	
		ChangeServerType( ACCESS.SERVER_TYPE.DEV05 );
	}
	private void ChangeServerType( ACCESS.SERVER_TYPE serverType ) 
	{	
		kvsDebug.serverType		= serverType;
		SetConfig( true );
	}
    
	#endregion

	#region logFile
	public void OnLogFileOn()		{ kvsDebug.isLogFile = true; SetConfig(); }
	public void OnLogFileOff() 		{ kvsDebug.isLogFile = false; SetConfig(); }
	/// <summary>
	/// The Reset handlers clear the IsSet flag instead of writing a value.
	/// </summary>
	public void OnLogFileReset() 	{ kvsDebug.isLogFileIsSet = false; SetConfig(); }
	#endregion

	#region logAll
	public void OnLogAllOn()		{ kvsDebug.isLogAll = true; SetConfig(); }
	public void OnLogAllOff() 		{ kvsDebug.isLogAll = false; SetConfig(); }
	public void OnLogAllReset() 	{ kvsDebug.isLogAllIsSet = false; SetConfig(); }
	#endregion
	
	#region useThread
	public void OnUseThreadOn()		{ kvsDebug.isUseThread = true; AppMgrs.app.Reboot(); SetConfig(); }
	public void OnUseThreadOff() 	{ kvsDebug.isUseThread = false; AppMgrs.app.Reboot(); SetConfig(); }
	public void OnUseThreadReset() 	{ kvsDebug.isUseThreadIsSet = false; AppMgrs.app.Reboot(); SetConfig(); }
	#endregion
}
