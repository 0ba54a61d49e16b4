// Stand-in for NGUI (UIPopupList): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A drop-down list. A click opens it: one child object with a label per item appears under a
/// "Drop-down List" object; a click on an item selects it (value, onChange) and closes the list.
/// The chosen value is shown on textLabel when one is set.
/// </summary>
public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public UILabel textLabel;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mSelectedItem;
	[System.NonSerialized] protected GameObject mChild;

	public bool isOpen
	{
		get { return mChild != null; }
	}

	public string value
	{
		get { return mSelectedItem; }
		set { Set(value, true); }
	}

	public object data
	{
		get
		{
			int index = items.IndexOf(mSelectedItem);
			return index > -1 && index < itemData.Count ? itemData[index] : null;
		}
	}

	public void Set(string value, bool notify = true)
	{
		if (mSelectedItem == value) return;
		mSelectedItem = value;
		if (textLabel != null) textLabel.text = value;
		if (notify && current == null)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}

	public void Clear()
	{
		items.Clear();
		itemData.Clear();
	}

	public void AddItem(string text)
	{
		items.Add(text);
		itemData.Add(null);
	}

	public void AddItem(string text, object data)
	{
		items.Add(text);
		itemData.Add(data);
	}

	public void RemoveItem(string text)
	{
		int index = items.IndexOf(text);
		if (index < 0) return;
		items.RemoveAt(index);
		if (index < itemData.Count) itemData.RemoveAt(index);
	}

	protected virtual void Start()
	{
		if (textLabel != null && !string.IsNullOrEmpty(mSelectedItem)) textLabel.text = mSelectedItem;
	}

	protected virtual void OnDisable()
	{
		Close();
	}

	protected virtual void OnClick()
	{
		if (!enabled) return;
		if (isOpen) Close();
		else Show();
	}

	/// <summary>Opens the list: an object per item under this one.</summary>
	public virtual void Show()
	{
		if (!enabled || !NGUITools.GetActive(gameObject) || isOpen || items.Count == 0) return;
		mChild = new GameObject("Drop-down List");
		mChild.layer = gameObject.layer;
		mChild.transform.SetParent(transform, false);
		for (int i = 0; i < items.Count; ++i)
		{
			string item = items[i];
			GameObject go = new GameObject(item);
			go.layer = gameObject.layer;
			go.transform.SetParent(mChild.transform, false);
			go.transform.localPosition = new Vector3(0f, -24f * i, 0f);
			UILabel lbl = go.AddComponent<UILabel>();
			lbl.text = item;
			UIEventListener.Get(go).onClick = OnItemClick;
		}
	}

	void OnItemClick(GameObject go)
	{
		if (go == null) return;
		int index = go.transform.GetSiblingIndex();
		if (index >= 0 && index < items.Count) value = items[index];
		Close();
	}

	/// <summary>Closes the list.</summary>
	public virtual void Close()
	{
		if (mChild != null)
		{
			GameObject child = mChild;
			mChild = null;
			child.SetActive(false);
			Object.Destroy(child);
		}
	}
}
