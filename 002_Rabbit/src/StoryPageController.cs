/*
 * Page controller of the story page that owns the shared header, footer and background texture.
 * Panels pass in the part_list AppData from the API. GetPartDict turns that list into a part id to
 * new-badge dictionary for the header and footer. SetApiResult forwards the API result to the
 * footer for its chapter-select navigation.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryPageController : PageController
{
	public UITexture texPageBgImageView;
	// フッター
	[SerializeField] private StoryFooter footer;
	// ヘッダー

	[SerializeField] private StoryHeader header;

	protected override void ViewActionPrep()
	{
		base.ViewActionPrep();

		// Until the tutorial has ended, the header is hidden during preparation.
		if (!Cache.user.param.isTutorialEnd)
		{
			header.SafeActive(false);
		}
	}

	public void UpdateFooter(int currentPartId, AppData partList)
	{
		// フッター
		footer.UpdateData(currentPartId, GetPartDict(partList));
	}

	/// <summary>
	/// Indexing the built dictionary throws when partId is missing from partList.
	/// </summary>
	public void UpdateHeader(int partId, AppData partList)
	{
		// ヘッダー
		header.UpdateData(partId, GetPartDict(partList)[partId]);
	}

	public void ActiveHeaderFooter(bool isHeader = true, bool isFooter = true)
	{
		header.SetActive(isHeader);
		footer.SetActive(isFooter);
	}

	// パートのNEWを辞書化
	private Dictionary<int, bool> GetPartDict(AppData partList)
	{
		var dict = new Dictionary<int, bool>();

		// A null list gives an empty dictionary; a part counts as new only when its badge_type
		// converts to NEW.
		if (partList != null)
		{
			// NEWなバッジ持ってるかを辞書に格納
			foreach (KeyValuePair<object, object> item in partList)
			{
				// Keys are parsed from their string form; two keys that parse to the same int
				// would make Add throw.
				var partId = int.Parse(item.Key.ToString());
				var part = (AppData)item.Value;

				var badgeType = UtilComponent.ConvertEnumVaule<APP_DEFINE.STORY.PART_BADGE_TYPE>((int)part["badge_type"]);

				var isNew = badgeType == APP_DEFINE.STORY.PART_BADGE_TYPE.NEW;

				dict.Add(partId, isNew);
			}
		}
		return dict;
	}

	// 各パートのヘッダーやフッターが背景を持つため
	public void SetStoryPageBackground(UITexture uiTexture)
	{
		texPageBgImageView.mainTexture = uiTexture.mainTexture;
		UtilComponent.SetActive(texPageBgImageView.gameObject, true);
	}

	public void UpdateStoryPageBackground(UITexture uiTexture)
	{
		// A texture is set only when none is assigned yet; RestStoryPageBackground hides the view
		// but keeps its texture, so later calls here do not replace it.
		if (texPageBgImageView.mainTexture == null)
		{
			SetStoryPageBackground(uiTexture);
		}
	}

	public void RestStoryPageBackground()
	{
		UtilComponent.SetActive(texPageBgImageView.gameObject, false);
	}

	// APIで得た情報を保存しておく
	public void SetApiResult(AppData result)
	{
		footer.SetApiResult(result);
	}
}
