// Stand-in for NGUI (UIToggledObjects): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Shows the activate objects and hides the deactivate ones while its toggle is on, and the reverse while it is off.</summary>
public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	protected virtual void Awake()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
	}

	public void Toggle()
	{
		UIToggle toggle = UIToggle.current != null ? UIToggle.current : GetComponent<UIToggle>();
		if (toggle == null || !enabled) return;
		bool val = toggle.value;
		for (int i = 0; i < activate.Count; ++i) Set(activate[i], val);
		for (int i = 0; i < deactivate.Count; ++i) Set(deactivate[i], !val);
	}

	static void Set(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
