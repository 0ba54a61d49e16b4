/*
 * Fades the pages in pageAlphas one at a time. Each page is held in DISPLAYING until OnPushNext,
 * then fades out before the next one fades in, and after the last page the base close sequence
 * starts. Initialization resets every page to transparent, sets FADE_IN, and loads two tutorial
 * images before the base initializer runs.
 */
using UnityEngine;

public class SubTutorialPinsPanelPrefab : SubTutorialLoadPagePrefab
{
	//------------------------------------------

	public OtoAnimatedAlphaPlural[] pageAlphas;

    public enum PAGE_STATE
	{
		NONE,
		FADE_IN,
		DISPLAYING,
		FADE_OUT,
	}
	
	int nowIndex = 0;

	public PAGE_STATE pageState = PAGE_STATE.NONE;
	
	/// <summary>
	/// Alpha change per second; at 1.5 a full fade takes about 0.67 seconds.
	/// </summary>
	public float fadeSpeed = 1.5f;

	[SerializeField]
	private GameImageView imgSubTutorial01 = null;

	[SerializeField]
	private GameImageView imgSubTutorial02 = null;
 
    public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets)
    {
		nowIndex = 0;

		foreach (var animAlpha in pageAlphas)
		{
			animAlpha.alpha = 0;
		}

		pageState = PAGE_STATE.FADE_IN;

		imgSubTutorial01.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PINS_SUB_TUTORIAL_1], false);
		imgSubTutorial02.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PINS_SUB_TUTORIAL_2], false);

		base.InitLoadPagePrefab(mainTarget, subTargets);
    }

	public void OnPushNext()
	{
		// Ignored unless the current page is fully shown.
		if (pageState == PAGE_STATE.DISPLAYING)
        {
			pageState = PAGE_STATE.FADE_OUT;
		}
	}

	public override void Update()
	{
		base.Update();

		UpdatePageItem();
	}

	private void UpdatePageItem()
	{
		switch (pageState)
		{
			case PAGE_STATE.FADE_IN:
				//alpha 足してく
				FadeIn(pageAlphas[nowIndex]);
				break;

			case PAGE_STATE.DISPLAYING:
				break;

			case PAGE_STATE.FADE_OUT:
				// nowIndex reaches Length after the last page while the state stays FADE_OUT. This
				// guard keeps later frames in range until the object is destroyed.
				if (pageAlphas.Length > nowIndex)
				{
					FadeOut(pageAlphas[nowIndex]);
				}
				break;
		}
	}

	private void FadeIn(OtoAnimatedAlphaPlural animAlpha)
	{
		// A null entry counts as shown and goes straight to FADE_OUT, which advances past it.
		if (animAlpha == null)
		{
			pageState = PAGE_STATE.FADE_OUT;
			return;
		}

		animAlpha.alpha += Time.deltaTime * fadeSpeed;

		if (animAlpha.alpha >= 1f)
		{
			animAlpha.alpha = 1f;

			pageState = PAGE_STATE.DISPLAYING;
		}
	}

	private void FadeOut(OtoAnimatedAlphaPlural animAlpha)
	{
		if (animAlpha == null)
		{
			FadeOutEnd();
			return;
		}

		animAlpha.alpha -= Time.deltaTime * fadeSpeed;

		// Clamped to 0 before advancing, so the finished page stays hidden.
		if (animAlpha.alpha <= 0f)
		{
			animAlpha.alpha = 0f;

			FadeOutEnd();
		}
	}

	private void FadeOutEnd()
	{
		nowIndex++;

		if (nowIndex < pageAlphas.Length)
		{
			pageState = PAGE_STATE.FADE_IN;
		}
		else
		{
			EndAllPage();
		}
	}

	private void EndAllPage()
	{
		OnClosePage();
	}
}
