/*
 * Shows system notices on the home screen through an info topic modal and the ServerAccess notice
 * flow. CheckSysInfo first scans the cached topics for the latest update date per info type and
 * overall. It then either shows the modal and chains the notice display after the modal closes, or
 * goes straight to the notices. Both methods use the ServerAccess passed in, not the serverNotice
 * field, and record the viewing time when the modal closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ホーム画面：お知らせコンポーネント
/// </summary>
public class HomeSysInfoComponent : ContentsBehaviour
{
	private ServerAccess serverNotice;


	/// <summary>
	/// システムからのお知らせをチェック
	/// 最新のお知らせモーダルも含む
	/// </summary>
	/// <param name="serverNotice">Server notice.</param>
	public void CheckSysInfo( ServerAccess serverNotice, bool isInfoNew, Action endCallback )
	{
		//最新のお知らせかのチェック
		Dictionary<int,DateTime> dicTopicLatestData = new Dictionary<int, DateTime>();

		// Key 0 holds the latest date across all types. A topic whose infoType is also 0 shares
		// that slot, which still ends up holding the overall maximum.
		int keyAll = 0;
		foreach( KeyValuePair<int,SysInfoData> kvp in Cache.sysinfo.infoTopicData )
		{
			SysInfoData sysInfoMessageData = kvp.Value;
			
			DateTime date = DateTime.Parse( sysInfoMessageData.updateDate );
			if( dicTopicLatestData.ContainsKey( sysInfoMessageData.infoType ) == true )
			{
				if( dicTopicLatestData[sysInfoMessageData.infoType] < date )
				{
					dicTopicLatestData[sysInfoMessageData.infoType] = date;
				}
			}
			else
			{
				dicTopicLatestData[sysInfoMessageData.infoType] = date;
			}
			
			
			if( dicTopicLatestData.ContainsKey( keyAll ) == true )
			{
				if( dicTopicLatestData[keyAll] < date )
				{
					dicTopicLatestData[keyAll] = date;
				}
			}
			else
			{
				dicTopicLatestData[keyAll] = date;
			}
		}
		

		//最新のお知らせ：情報トピック
		if(isInfoNew)
		{
			ModalDisplayOption infoTopicModalData = new ModalDisplayOption( PREFAB_PATH.MODAL.INFO_TOPIC_MODAL, false );
			infoTopicModalData.action[ BTN_TYPE.CANCEL ] = new ModalBtnOption(
				MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, delegate( ModalDisplayOption modalBtnOpt )
				{
					// Order on close: store the view time, show the notices, then run endCallback.
					Cache.kvsLocal.SetViewInfoTopic( 0, AppDateTime.Now );
					serverNotice.ShowNotice( ()=>{ endCallback.Invoke(); }) ;

				});
			AppMgrs.scene.ShowModal( infoTopicModalData, false, true );
		}
		else
		{
			serverNotice.ShowNotice( ()=>{ endCallback.Invoke(); });
		}
	}
	
	public void ViewInfoTopicModal( bool isVoice, ServerAccess serverNotice, Action endCallback ) 
	{
		// With no topics, it returns without showing anything or calling endCallback.
		if( Cache.sysinfo.infoTopicData.Count == 0 )
		{
			return;
		}

		ModalDisplayOption infoTopicModalData = new ModalDisplayOption( PREFAB_PATH.MODAL.INFO_TOPIC_MODAL, serverNotice.resultData.ContainsKey( "notice" ) );
		infoTopicModalData.action[ BTN_TYPE.CANCEL ] = new ModalBtnOption( MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, delegate( ModalDisplayOption modalBtnOpt )
		{
			Cache.kvsLocal.SetViewInfoTopic( 0, AppDateTime.Now );

			// Without isVoice, the chain stops here and endCallback is not called.
			if( isVoice == true )
			{
				serverNotice.ShowNotice( ()=>{ endCallback.Invoke(); }) ;
			}
		});
		AppMgrs.scene.ShowModal( infoTopicModalData, false, true );
	}
}
