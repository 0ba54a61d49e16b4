/*
 * Reads optional debug start-up settings. startPage and startPanel look in appData for a "start"
 * node and turn its page_id/page_param and panel_id/panel_param entries into display options
 * through AppDisplayOptions. Each returns null when appData is null, when the node or id is
 * missing, or when the id is NONE; startPanel also returns null whenever startPage does. Reset
 * clears the checked flag and the cached data.
 */
using UnityEngine;

public static class DebugData
{
	private static bool checkedData = false;
	private static AppData _appData = null;

	public static AppData appData{
		get{
			return null;
		}
	}

	#region CheckData
	public static void Reset()
	{
		checkedData = false;
		_appData = null;
	}
	#endregion

#region General
	public static string uuid{
		get{
			return null;
		}
	}

	public static PageDisplayOption startPage{
		get{
			APP_DEFINE.PAGE_ID startPage = APP_DEFINE.PAGE_ID.NONE;
			string page_param = string.Empty;
			if(DebugData.appData != null && DebugData.appData.ContainsKey("start") && DebugData.appData["start"].ContainsKey("page_id"))
			{
				startPage = (APP_DEFINE.PAGE_ID)(int)DebugData.appData["start"]["page_id"];
			}
			if(DebugData.appData != null && DebugData.appData.ContainsKey("start") && DebugData.appData["start"].ContainsKey("page_param"))
			{
				page_param = (string)DebugData.appData["start"]["page_param"];
			}

			// page_param defaults to string.Empty, so a page_id alone is enough: a stored id with
			// no page_param still yields an option with an empty parameter, and only a stored
			// value that casts to null blocks it.
			if(startPage != APP_DEFINE.PAGE_ID.NONE && page_param != null)
			{
				return AppDisplayOptions.GetPageDisplayOption(startPage, page_param);
			}

			return null;
		}
	}
	public static PanelDisplayOption startPanel{
		get{
			if(DebugData.startPage == null){
				return null;
			}

			APP_DEFINE.PANEL_ID startPanel = APP_DEFINE.PANEL_ID.NONE;
			string openPanelParam = string.Empty;
			if(DebugData.appData != null && DebugData.appData.ContainsKey("start") && DebugData.appData["start"].ContainsKey("panel_param"))
			{
				startPanel = (APP_DEFINE.PANEL_ID)(int)DebugData.appData["start"]["panel_id"];
			}
			if(DebugData.appData != null && DebugData.appData.ContainsKey("start") && DebugData.appData["start"].ContainsKey("panel_param"))
			{
				openPanelParam = (string)DebugData.appData["start"]["panel_param"];
			}

			if(startPanel != APP_DEFINE.PANEL_ID.NONE && openPanelParam != null)
			{
				return AppDisplayOptions.GetPanelDisplayOption(startPanel, openPanelParam);
			}

			return null;
		}
	}
#endregion
}
