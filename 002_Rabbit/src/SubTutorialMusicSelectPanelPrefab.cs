/*
 * Loads four tutorial images, then walks pageAlphas with a per-frame state machine. The page at
 * nowIndex fades in, waits in DISPLAYING until OnPushNext, and fades out, after which the next
 * page starts fading in. After the last page fades out, the base close sequence runs. Update calls
 * base.Update first, so the page's own fade runs alongside these per-page fades.
 */
using UnityEngine;

public class SubTutorialMusicSelectPanelPrefab : SubTutorialLoadPagePrefab
{
	[SerializeField]
	private GameImageView subTutorialImageView1_1 = null;

	[SerializeField]
	private GameImageView subTutorialImageView1_2 = null;

	[SerializeField]
	private GameImageView subTutorialImageView1_3 = null;

	[SerializeField]
	private GameImageView subTutorialImageView2_1 = null;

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
	/// Alpha change per second. At 1.5 a full fade takes about two thirds of a second; at 60 fps
	/// that is roughly 0.025 per frame for about 40 frames.
	/// </summary>
	public float fadeSpeed = 1.5f;

    public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets)
    {
		SetImage();

		nowIndex = 0;

		foreach (var animAlpha in pageAlphas)
		{
			animAlpha.alpha = 0;
		}

		pageState = PAGE_STATE.FADE_IN;

		base.InitLoadPagePrefab(mainTarget, subTargets);
    }

	void SetImage()
	{
		subTutorialImageView1_1.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_1], false);
		subTutorialImageView1_2.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_2], false);
		subTutorialImageView1_3.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_1_3], false);
		subTutorialImageView2_1.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_SUB_TUTORIAL_2_1], false);
	}

	public void OnPushNext()
	{
		// Taps during a fade are ignored, so a page cannot be skipped before it is fully shown.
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
				// After the last page, FadeOutEnd leaves nowIndex equal to Length while the state
				// stays FADE_OUT. This check stops later frames from indexing past the end until
				// the object is destroyed.
				if (pageAlphas.Length > nowIndex)
				{
					FadeOut(pageAlphas[nowIndex]);
				}
				break;
		}
	}

	private void FadeIn(OtoAnimatedAlphaPlural animAlpha)
	{
		// A null page entry goes straight to FADE_OUT, where FadeOut skips it through FadeOutEnd.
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

		if (animAlpha.alpha <= 0f)
		{
			animAlpha.alpha = 0f;

			FadeOutEnd();
		}
	}

	private void FadeOutEnd()
	{
		nowIndex++;

		// FADE_IN is set only while a page remains, which keeps the FADE_IN case inside the array.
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
