/*
 * Keeps a single current modal. ShowModalCoroutine hides the current one, sets the shadow, then
 * either copies the given modal or loads one from the display option. It then runs the PrepPrefab
 * and AppearPrefab coroutines one after the other. HideModal asks the modal to destroy itself and
 * clears CurrentModal in that callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class ModalMonoManager : ContentsBehaviour
{
	[SerializeField]
	private UITexture texShadow;

	public ModalController CurrentModal
	{
		get;
		set;
	}

	public void SetActiveShadow(bool active)
	{
		texShadow.SetActive(active);
	}

	public IEnumerator ShowModalCoroutine(ModalDisplayOption modalDisplayOption, ModalController modal = null, bool activeShadow = true)
	{
		if (modalDisplayOption == null)
		{
			yield break;
		}
		// The old modal's destroy finishes through its callback, so it may still be closing while
		// the new one is set up.
		HideModal(null);
		SetActiveShadow(activeShadow);
		ModalController tmp;
		if (modal != null)
		{
			tmp = UnityEngine.Object.Instantiate(modal);
			if (tmp != null)
			{
				tmp.Initialize(modalDisplayOption, tr, null);
			}
		}
		else
		{
			tmp = Load<ModalController>(modalDisplayOption, tr);
			if (tmp == null)
			{
				AppDebug.LogError("[Modal LoadError] path = " + modalDisplayOption.prefabPath, AppDebug.LogType.Todo);
				yield break;
			}
		}
		CurrentModal = tmp;
		// One checker is shared by both phases; each loop waits until isDoing turns false.
		CoroutineChecker checker = new CoroutineChecker();
		StartCoroutine(PrepPrefab(tmp, checker));
		while (checker.isDoing)
		{
			yield return null;
		}
		StartCoroutine(AppearPrefab(tmp, checker));
		while (checker.isDoing)
		{
			yield return null;
		}
	}

	public void HideModal(Action destroyAction, bool activeShadow = false)
	{
		if (CurrentModal == null)
		{
			return;
		}
		SetActiveShadow(activeShadow);
		ModalController currentModal = CurrentModal;
		currentModal.ViewWillDestroy(delegate
		{
			// Clears the field only if no newer modal has replaced this one while it was closing.
			if (CurrentModal == currentModal)
			{
				CurrentModal = null;
			}
			destroyAction?.Invoke();
		});
	}
}
