/*
 * Wraps server notice rows and their banners, parsing each field from the row on every access, and
 * dispatches a tapped notice to its action. detailType picks that action: a page jump first, then
 * a sub login bonus, then a special login bonus, and otherwise the notice dialog. ClickEventBanner
 * acts on it, and ExecuteJumpPage builds the page and panel options from the notice's panel
 * parameters.
 */
using Rabbit.SubLoginBonus;
using System;
using System.Collections.Generic;

public class SysInfoBannerData
{
	public AppData appData
	{
		get;
		protected set;
	}

	/// <summary>
	/// The ids are parsed on every read, so a missing or non-numeric value throws here rather than
	/// at construction.
	/// </summary>
	public int infoId => int.Parse(appData["info_id"]);

	public int bannerId => int.Parse(appData["banner_id"]);

	public int priority => int.Parse(appData["banner_priority"]);

	public DateTime openDate
	{
		get;
		private set;
	}

	public DateTime closeDate
	{
		get;
		private set;
	}

	public SysInfoBannerData(AppData appData)
	{
		this.appData = appData;
		// A date that cannot be parsed becomes DateTime.MinValue instead of throwing.
		openDate = ((!DateTime.TryParse(this.appData["banner_open_date"], out DateTime result)) ? DateTime.MinValue : result);
		closeDate = ((!DateTime.TryParse(this.appData["banner_close_date"], out result)) ? DateTime.MinValue : result);
	}
}
public class SysInfoData
{
	public AppData appData
	{
		get;
		protected set;
	}

	public int infoId => int.Parse(appData["info_id"]);

	public int osType => int.Parse(appData["os_type"]);

	public string title => appData["title"];

	public string message => appData["message"];

	public int infoType => int.Parse(appData["info_type"]);

	private int topicFlg => int.Parse(appData["topic_flg"]);

	public bool isTopic => topicFlg.Equals(1);

	public int bannerId => int.Parse(appData["banner_id"]);

	public int detailType
	{
		get
		{
			// A page id takes precedence, so a notice holding both a page and a login bonus id
			// jumps to the page; a bonus id counts only if the master cache contains it.
			if (pageId != (APP_DEFINE.PAGE_ID)(-1))
			{
				return 1;
			}
			if (Cache.mst.subLoginBonus.ContainsKey(subLoginBonusId))
			{
				return 2;
			}
			if (Cache.mst.SpLoginBonus.ContainsKey(spLoginBonusId))
			{
				return 3;
			}
			return 0;
		}
	}

	public int subLoginBonusId => int.Parse(appData["sub_login_bonus_id"]);

	public int spLoginBonusId => int.Parse(appData["sp_login_bonus_id"]);

	public APP_DEFINE.PAGE_ID pageId
	{
		get
		{
			if (appData["page_id"] != null)
			{
				return (APP_DEFINE.PAGE_ID)Enum.ToObject(typeof(APP_DEFINE.PAGE_ID), int.Parse(appData["page_id"]));
			}
			return APP_DEFINE.PAGE_ID.NONE;
		}
	}

	public APP_DEFINE.PANEL_ID panelId
	{
		get
		{
			if (appData["panel_id"] != null)
			{
				return (APP_DEFINE.PANEL_ID)Enum.ToObject(typeof(APP_DEFINE.PANEL_ID), int.Parse(appData["panel_id"]));
			}
			return APP_DEFINE.PANEL_ID.NONE;
		}
	}

	public string panelParams => appData["panel_params"];

	public int priority => int.Parse(appData["priority"]);

	public string detailImgId1 => appData["detail_img_id1"];

	public string detailImgId2 => appData["detail_img_id2"];

	public string detailImgId3 => appData["detail_img_id3"];

	public DateTime openDate
	{
		get;
		private set;
	}

	public DateTime closeDate
	{
		get;
		private set;
	}

	public string updateDate => appData["update_date"];

	public bool IsBannerOnly
	{
		get
		{
			// A notice with a null or empty message counts as a banner only.
			if (string.IsNullOrEmpty(message))
			{
				return true;
			}
			return false;
		}
	}

	public SysInfoBannerData mInfoBannerData
	{
		get
		{
			// Ids of 0 or below mean there is no banner and give null; any other id is looked up
			// directly in the cached banner table.
			if (bannerId <= 0)
			{
				return null;
			}
			return Cache.sysinfo.infoBanner[bannerId];
		}
	}

	public SysInfoData(AppData appData)
	{
		this.appData = appData;
		openDate = ((!DateTime.TryParse(this.appData["open_date"], out DateTime result)) ? DateTime.MinValue : result);
		closeDate = ((!DateTime.TryParse(this.appData["close_date"], out result)) ? DateTime.MinValue : result);
	}

	public static void ClickEventBanner(SysInfoData mInfoData, Action callback = null)
	{
		if (mInfoData != null)
		{
			// For type 0 the callback runs when the dialog's close button is pressed; for types 1
			// to 3 it runs first, before the action starts.
			switch (mInfoData.detailType)
			{
			case 0:
				DialogManager.Show<InfoDialogController>().SetData(mInfoData, APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT).SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, delegate
				{
					if (callback != null)
					{
						callback();
					}
				});
				break;
			case 1:
				if (callback != null)
				{
					callback();
				}
				// The jump only happens when both the page and the panel id are nonzero.
				if (mInfoData.pageId != 0 && mInfoData.panelId != 0)
				{
					ExecuteJumpPage(mInfoData);
				}
				break;
			case 2:
			{
				if (callback != null)
				{
					callback();
				}
				// The request is queued and runs later; the bonus is shown only if the response's
				// action holds sub_login_bonus_data.
				ApiAccess access = new ApiAccess("info/loginbonus/sub_login_bonus", new Dictionary<object, object>
				{
					{
						"sub_login_bonus_id",
						mInfoData.subLoginBonusId
					}
				}, delegate(ServerAccess acs, AppData resultData)
				{
					AppData val = resultData["action"];
					if (val.ContainsKey("sub_login_bonus_data"))
					{
						SubLoginBonusManager subLoginBonusManager = new SubLoginBonusManager(val["sub_login_bonus_data"]);
						subLoginBonusManager.Init(null, false);
					}
				});
				AppMgrs.access.AccessSet(access);
				break;
			}
			case 3:
				if (callback != null)
				{
					callback();
				}
				new SpecialLoginBonusManager(mInfoData.spLoginBonusId).Init(null, false);
				break;
			}
		}
	}

	public static void ClickMore(SysInfoData mInfoData, Action callback = null)
	{
		if (mInfoData != null)
		{
			DialogManager.Show<InfoDialogController>().SetData(mInfoData, APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT).SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		}
	}

	private static void ExecuteJumpPage(SysInfoData mInfoData)
	{
		// The panel parameters are split on "&" into keys and values, and the same map configures
		// both the page and the final panel.
		AppData appData = AppDataUtil.ConvertToAppData(mInfoData.panelParams, "&");
		PageDisplayOption pageDisplayOption = AppDisplayOptions.GetPageDisplayOption(mInfoData.pageId, appData);
		List<PanelDisplayOption> list = new List<PanelDisplayOption>();
		// Panels from the optional JSON list under "panels" go first, and the notice's own panel
		// is appended last, so it ends up at the end of the array passed to NextMulti.
		if (appData.ContainsKey("panels"))
		{
			AppData panels = MiniJsonData.Deserialize((string)appData["panels"]);
			foreach (AppData item in panels)
			{
				list.Add(AppDisplayOptions.GetPanelDisplayOption(((int)item["panel_id"]).ToEnum<APP_DEFINE.PANEL_ID>(), item));
			}
		}
		list.Add(AppDisplayOptions.GetPanelDisplayOption(mInfoData.panelId, appData));
		AppMgrs.scene.NextMulti(pageDisplayOption, list.ToArray());
	}
}
