/*
 * Turns server notices into a queue of dialogs shown one at a time. Each dialog's confirm button
 * calls NextDialog again, which shows the next entry. Once the queue is empty, a non-empty
 * redirect opens its page and panels through NextMulti; otherwise endAction runs. Notices with an
 * asset_bundle_id first download a dialog prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ModalHandler
{
	/// <summary>
	/// The set field picks the dialog: data leads to a memorial-day dialog, a non-zero pinsId to a
	/// pins dialog, anything else to a one-button message.
	/// </summary>
	private struct Param
	{
		public string message;

		public int pinsId;

		public AppData data;

		public Param(string m)
		{
			message = m;
			pinsId = 0;
			data = null;
		}

		public Param(string m, int id)
		{
			message = m;
			pinsId = id;
			data = null;
		}

		public Param(AppData d)
		{
			message = string.Empty;
			pinsId = 0;
			data = d;
		}
	}

	private readonly bool isSystemModal;

	private Queue<Param> queue = new Queue<Param>();

	private AppData redirect;

	private Action endAction;

	public ModalHandler(Action endAction, bool isSystemModal = false)
	{
		this.isSystemModal = isSystemModal;
		this.endAction = endAction;
	}

	public void AddServerNotice(AppData notice, AppData redirect, List<string> tagList, bool tagIsShowList)
	{
		// Returning here keeps any redirect stored by an earlier call.
		if (notice == null || notice.Count.Equals(0))
		{
			return;
		}
		// The redirect is kept even when the notice is not an array.
		this.redirect = redirect;
		if (!notice.IsArray)
		{
			return;
		}
		IEnumerator enumerator = notice.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				AppData entry = (AppData)enumerator.Current;
				// Asset bundle entries are queued whole and bypass the type filter.
				if (entry.ContainsKey("asset_bundle_id"))
				{
					queue.Enqueue(new Param(entry));
					continue;
				}
				if (entry.ContainsKey("type"))
				{
					string noticeType = (string)entry["type"];
					bool isTagListed = tagList.Contains(noticeType);
					// Pins notices bypass the tag filter.
					if (noticeType == "pins")
					{
						queue.Enqueue(new Param((string)entry["message"], (int)entry["pins_id"]));
						continue;
					}
					// Example with tagList ["a"]: when tagIsShowList is true, type "a" is queued
					// and "b" is skipped. When false, the reverse holds. Entries without a type
					// are always queued.
					if (isTagListed != tagIsShowList)
					{
						continue;
					}
				}
				queue.Enqueue(new Param((string)entry["message"]));
			}
		}
		finally
		{
			(enumerator as IDisposable)?.Dispose();
		}
	}

	public void NextDialog()
	{
		int? redirectCount;
		if (queue.Count == 0)
		{
			if (redirect != null)
			{
				redirectCount = redirect.Count;
				// Count is nullable, so a null count is treated like an empty redirect.
				if (redirectCount.HasValue && redirectCount.GetValueOrDefault() > 0)
				{
					PageDisplayOption pageDisplayOption = AppDisplayOptions.GetPageDisplayOption((APP_DEFINE.PAGE_ID)Enum.ToObject(typeof(APP_DEFINE.PAGE_ID), (int)redirect["page_id"]), string.Empty);
					AppData appData = ((!redirect.ContainsKey("parameter")) ? null : AppDataUtil.ConvertToAppData((string)redirect["parameter"]));
					List<PanelDisplayOption> list = new List<PanelDisplayOption>();
					// "panels" is a JSON string. Each entry becomes a panel option, in order,
					// using that entry as its data.
					if (appData != null && appData.ContainsKey("panels"))
					{
						AppData panels = MiniJsonData.Deserialize((string)appData["panels"]);
						IEnumerator enumerator = panels.GetEnumerator();
						try
						{
							while (enumerator.MoveNext())
							{
								AppData panel = (AppData)enumerator.Current;
								list.Add(AppDisplayOptions.GetPanelDisplayOption(IntExtension.ToEnum<APP_DEFINE.PANEL_ID>((int)panel["panel_id"]), panel));
							}
						}
						finally
						{
							(enumerator as IDisposable)?.Dispose();
						}
					}
					// The redirect's own panel is added last, with the whole parameter data.
					list.Add(AppDisplayOptions.GetPanelDisplayOption((APP_DEFINE.PANEL_ID)Enum.ToObject(typeof(APP_DEFINE.PANEL_ID), (int)redirect["panel_id"]), appData));
					AppMgrs.scene.NextMulti(pageDisplayOption, list.ToArray());
					// Returning here means endAction does not run after a redirect.
					return;
				}
			}
			endAction?.Invoke();
		}
		else
		{
			Param param = queue.Dequeue();
			if (param.data != null)
			{
				DownloadMemorialDayDialogPrefab(param.data);
			}
			else if (param.pinsId != 0)
			{
				// Each dialog's confirm calls NextDialog, which keeps the chain going until the
				// queue empties.
				DialogManager.Show<PinsUnlockDialogController>().SetMessage(param.message).SetData(param.pinsId).SetDecideAction(delegate
				{
					NextDialog();
				});
			}
			else
			{
				DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).SetMessage(param.message)
					.SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, delegate
					{
						NextDialog();
					});
			}
		}
	}

	private void DownloadMemorialDayDialogPrefab(AppData data)
	{
		int idx = (int)data["asset_bundle_id"];
		string type = (string)data["type"];
		// The bundle and prefab names are built from the notice's asset_bundle_id through the
		// format strings.
		string assetBundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.MEMORIAL_DAY_DIALOG, idx);
		string prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.MEMORIAL_DAY_DIALOG_NAME, idx);
		// The delegate passed to ResourceDownLoad loads the prefab. "item" notices show the reward
		// list, other types a plain message.
		ResourceDownLoad resourceDownLoad = new ResourceDownLoad(delegate
		{
			AssetBundleManager.Instance.LoadPrefab(assetBundleName, prefabName, delegate(UnityEngine.GameObject prefab)
			{
				if (type == "item")
				{
					DialogManager.Show<MemorialDayItemListDialog>(prefab).SetMessage((string)data["message"]).SetData(data["reward_item"])
						.SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, delegate
						{
							NextDialog();
						});
				}
				else
				{
					DialogManager.Show<MemorialDayDialog>(prefab).SetMessage((string)data["message"]).SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, delegate
					{
						NextDialog();
					});
				}
			});
		});
		resourceDownLoad.AddUnityAsset(assetBundleName);
		// The download is handed to the access keeper with the WALL loader type.
		AppMgrs.access.AccessKeeperSet(resourceDownLoad, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
	}
}
