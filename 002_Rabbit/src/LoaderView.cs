/*
 * Loading screen that redraws a count and two progress percentages with sliders every frame. The
 * values come from an AccessKeeper when one was given, otherwise from the values stored by Init. A
 * shuffled list of hint texts advances every 5 seconds. Tips come from master data, or from
 * built-in message texts while Cache.isDbDownloadStart is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoaderView : PrefabBehaviour
{
	[SerializeField]
	private APP_DEFINE.ACCESS.LOADER_TYPE loaderType = APP_DEFINE.ACCESS.LOADER_TYPE.None;

	public UISlider sliderCurrent;

	public UISlider sliderTotal;

	public UILabel lblParsentCurrent;

	public UILabel lblParsentTotal;

	public UILabel lblCount;

	public UILabel lblHint;

	public UILabel lblHintTitle;

	public UILabel lblMessage;

	public UILabel lblCoution;

	/// <summary>
	/// Example: a progress of 0.4235 is multiplied by 100 and shown as "42.35%".
	/// </summary>
	public string formatParsent = "{0:f2}%";

	public string formatCount = "{0}/{1}";

	private TimeMeasurement timeMeasurement = new TimeMeasurement();

	private ArrayList tipsList = new ArrayList();

	private AccessKeeper accessKeeper;

	private int hintCount;

	private bool isAccessKeeper => accessKeeper != null;

	public int finishCount
	{
		get;
		set;
	}

	public int totalCount
	{
		get;
		set;
	}

	public float progressCurrent
	{
		get;
		set;
	}

	public float progressTotal
	{
		get;
		set;
	}

	protected override void ViewActionWillApper()
	{
		CreateTipsList();
		base.transform.localPosition = Vector3.zero;
	}

	protected override void ViewActionWillDisappear()
	{
		// Only views that have a hint label clear the shared download-start flag.
		if (lblHint != null)
		{
			Cache.isDbDownloadStart = false;
		}
		ViewDidDisappear();
	}

	public void Init(AccessKeeper accessKeeper)
	{
		this.accessKeeper = accessKeeper;
		// With a null keeper the stored fields stay as they were, and Update falls back to them.
		if (this.accessKeeper == null)
		{
			return;
		}
		Init(accessKeeper.CompleteCount, accessKeeper.TotalCount, accessKeeper.CurrentProgress, accessKeeper.TotalProgress);
	}

	public void Init(int finishCount = 0, int totalCount = 0, float progressCurrent = 0f, float progressTotal = 0f, string message = "", string countion = "")
	{
		this.finishCount = finishCount;
		this.totalCount = totalCount;
		this.progressCurrent = progressCurrent;
		this.progressTotal = progressTotal;
		if (lblMessage != null)
		{
			// Only the Delete type supplies a default message. Other types show the passed text,
			// even when it is empty.
			if (loaderType == APP_DEFINE.ACCESS.LOADER_TYPE.Delete && string.IsNullOrEmpty(message))
			{
				message = MESSAGE_DEFINE.LOADER.DELETE_MESSAGE;
			}
			lblMessage.SetLabel(message);
		}
		if (lblCoution != null)
		{
			// Types other than Delete and Download keep the caution text exactly as passed.
			switch (loaderType)
			{
			case APP_DEFINE.ACCESS.LOADER_TYPE.Delete:
				if (string.IsNullOrEmpty(countion))
				{
					countion = MESSAGE_DEFINE.LOADER.DELETE_COUTION;
				}
				break;
			case APP_DEFINE.ACCESS.LOADER_TYPE.Download:
				if (string.IsNullOrEmpty(countion))
				{
					countion = MESSAGE_DEFINE.LOADER.DOWNLOAD_COUTION;
				}
				break;
			}
			lblCoution.SetLabel(countion);
		}
		if (lblHintTitle != null)
		{
			lblHintTitle.SetLabel(MESSAGE_DEFINE.LOADER.HINT_TITLE);
		}
	}

	public void Update()
	{
		if (isAccessKeeper)
		{
			SetLoadInfo(accessKeeper.CompleteCount, accessKeeper.TotalCount, accessKeeper.CurrentProgress, accessKeeper.TotalProgress);
		}
		else
		{
			SetLoadInfo(finishCount, totalCount, progressCurrent, progressTotal);
		}
		// Example: the tip timer passes 5 seconds, so it is reset and the next tip is shown.
		if (5f < timeMeasurement.CheckTime("hint"))
		{
			timeMeasurement.Reset("hint");
			SetHintText();
		}
	}

	private void SetLoadInfo(int finishCount, int totalCount, float progressCurrent, float progressTotal)
	{
		lblCount.SetLabel(string.Format(formatCount, finishCount, totalCount));
		lblParsentCurrent.SetLabel(string.Format(formatParsent, progressCurrent * 100f));
		lblParsentTotal.SetLabel(string.Format(formatParsent, progressTotal * 100f));
		sliderCurrent.SetSlider(progressCurrent);
		sliderTotal.SetSlider(progressTotal);
	}

	private void CreateTipsList()
	{
		// Without a hint label no tips are added and ViewDidApper is not called here.
		if (!(lblHint == null))
		{
			if (!Cache.isDbDownloadStart)
			{
				foreach (KeyValuePair<int, MstTipsData> tip in Cache.mst.tips)
				{
					tipsList.Add(tip.Value.text);
				}
			}
			else
			{
				foreach (string value in MESSAGE_DEFINE.TIPS.TIPS_LIST)
				{
					tipsList.Add(value);
				}
			}
			System.Random random = new System.Random();
			// Each pass swaps a randomly chosen entry into slot 0, once per entry.
			for (int j = 0; j < tipsList.Count; j++)
			{
				int index = random.Next(tipsList.Count);
				object pickedTip = tipsList[index];
				tipsList[index] = tipsList[0];
				tipsList[0] = pickedTip;
			}
			SetHintText();
			ViewDidApper();
		}
	}

	public void SetHintText()
	{
		timeMeasurement.Reset("hint");
		// Example with 3 tips: indexes 0, 1 and 2 are shown, then one interval only resets
		// hintCount, so the last tip stays visible before wrapping to 0. With an empty list this
		// branch never runs, so the label is never touched.
		if (tipsList.Count > hintCount)
		{
			object tip = tipsList[hintCount];
			string text = ((tip != null) ? tip.ToString() : null);
			lblHint.SetLabel(text);
			hintCount++;
		}
		else
		{
			hintCount = 0;
		}
	}
}
