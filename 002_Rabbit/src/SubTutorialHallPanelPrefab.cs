/*
 * Plays UIWidget pages that fade in one at a time and fade out on tap. Initialization fills the
 * balloon labels by reading static properties of MST_MESSAGE.HALL by name through reflection,
 * makes every page transparent, and starts the first fade-in. A tap starts a fade-out coroutine
 * unless that page is locked mid-fade. Each finished fade-out fires _onEndFadeOut, whose
 * subscriber advances index. It then either fades in the next page or, after the last one, records
 * the panel as looked, runs endAction and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using UniRx;

public class SubTutorialHallPanelPrefab : SubTutorialLoadPagePrefab
{
	[SerializeField]
	private UIWidget[] pageWidgets = null;

	[SerializeField]
	private float fadeTime;

	[SerializeField]
	private float waitTime;

	[SerializeField]
	private APP_DEFINE.PANEL_ID panelId;

	//------------------------------------------

	[SerializeField]
	private bool[] tapLock = null;

	[SerializeField]
	private UILabel[] baloonLabels = null;

	[SerializeField]
	private string[] baloonVariables = null;

	private int index = 0;

	private readonly Subject<Unit> _onEndFadeOut = new Subject<Unit>();

	public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets = null)
	{
		index = 0;
		// Reallocated with one lock per page, so its length matches pageWidgets whatever the
		// serialized value was.
		tapLock = new bool[pageWidgets.Length];

		MST_MESSAGE.HALL instance = new MST_MESSAGE.HALL();
		for (int i = 0; i < baloonLabels.Length; i++)
		{
			// Each baloonVariables entry must name a static property of MST_MESSAGE.HALL. Invoke
			// with a null target reads that property statically, pairing name i with label i.
			string messageText = instance.GetType().GetProperty(baloonVariables[i]).GetGetMethod().Invoke(null, null).ToString();
			UtilComponent.SetLabel(baloonLabels[i], messageText);
		}

		foreach (var widget in pageWidgets)
		{
			widget.alpha = 0f;
		}

		_onEndFadeOut.Subscribe(_ => CheckNextPage()).AddTo(this);

		StartCoroutine("FadeInCoroutine", index);
	}
	
    public void OnNextTutoriarl() 
	{
		if (tapLock[index])
		{
			return;
		}
		StartCoroutine("FadeOutCoroutine", index);
	}

    public override void Update()
    {
        base.Update();
    }

	private void CheckNextPage()
	{
		index++;

		if (pageWidgets.Length <= index)
		{
			if (panelId != APP_DEFINE.PANEL_ID.NONE)
			{
				Cache.kvsUser.SetPanelLooked(panelId);
			}
			// Stops any running fade before the end action, so no coroutine keeps changing the
			// widgets after the panel is deactivated.
			StopAllCoroutines();
			endAction();
			UtilComponent.SetActive(gameObject, false);
		}
		else
		{
			StartCoroutine("FadeInCoroutine", index);
		}
	}

	IEnumerator FadeInCoroutine(int index)
	{
		tapLock[index] = true;

		// Alpha step per wait. For example, waitTime 0.05 and fadeTime 0.5 give 0.1, so a fade
		// takes about ten steps over half a second.
		float addValue = waitTime / fadeTime;

		while (pageWidgets[index].alpha < 1f)
		{
			pageWidgets[index].alpha += addValue;
			yield return new WaitForSeconds(waitTime);
		}
		pageWidgets[index].alpha = 1f;

		tapLock[index] = false;

		yield return null;
	}

	IEnumerator FadeOutCoroutine(int index)
	{
		tapLock[index] = true;
		
		float addValue = waitTime / fadeTime;

		while (pageWidgets[index].alpha > 0f)
		{
			pageWidgets[index].alpha -= addValue;
			yield return new WaitForSeconds(waitTime);
		}
		pageWidgets[index].alpha = 0f;

		_onEndFadeOut.OnNext(Unit.Default);

		tapLock[index] = false;

		yield return null;
	}
}
