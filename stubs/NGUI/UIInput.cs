// Stand-in for NGUI (UIInput): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// A text field. The value is shown on its label (defaultText while empty and not selected).
/// Typed text arrives through Insert (validated, limited to characterLimit), Submit runs onSubmit;
/// onChange runs when the value changes. savedAs keeps the value in PlayerPrefs.
/// </summary>
public class UIInput : MonoBehaviour
{
	public enum InputType
	{
		Standard,
		AutoCorrect,
		Password,
	}

	public enum Validation
	{
		None,
		Integer,
		Float,
		Alphanumeric,
		Username,
		Name,
		Filename,
	}

	public enum KeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7,
	}

	public enum OnReturnKey
	{
		Default,
		Submit,
		NewLine,
	}

	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public OnReturnKey onReturnKey = OnReturnKey.Default;
	public KeyboardType keyboardType = KeyboardType.Default;
	public bool hideInput = false;
	public Validation validation = Validation.None;
	public int characterLimit = 0;
	public string savedAs;
	/// <summary>
	/// activeTextColor is never applied in this stub, unlike NGUI, which tints the label with it
	/// while the field is selected.
	/// </summary>
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnValidate onValidate;

	[SerializeField] protected string mValue;
	[System.NonSerialized] protected string mDefaultText = "";
	[System.NonSerialized] protected bool mLoadSavedValue = true;
	[System.NonSerialized] protected bool mDoInit = true;

	public string defaultText
	{
		get
		{
			if (mDoInit) Init();
			return mDefaultText;
		}
		set
		{
			if (mDoInit) Init();
			mDefaultText = value;
			UpdateLabel();
		}
	}

	public string value
	{
		get
		{
			if (mDoInit) Init();
			return mValue;
		}
		set { Set(value, true); }
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (!value) { if (isSelected) UICamera.selectedObject = null; }
			else UICamera.selectedObject = gameObject;
		}
	}

	public void Set(string value, bool notify = true)
	{
		if (mDoInit) Init();
		value = value ?? "";
		if (value.Length > 0 && characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
		if (mValue == value) return;
		mValue = value;
		mLoadSavedValue = false;
		SaveToPlayerPrefs(value);
		UpdateLabel();
		if (notify) ExecuteOnChange();
	}

	protected void Init()
	{
		if (mDoInit && label != null)
		{
			mDoInit = false;
			mDefaultText = label.text;
			if (mValue == null) mValue = "";
			UpdateLabel();
		}
		else if (mDoInit && mValue == null)
		{
			mValue = "";
		}
	}

	protected virtual void Start()
	{
		if (mLoadSavedValue && !string.IsNullOrEmpty(savedAs)) LoadValue();
		else value = mValue ?? "";
	}

	public void LoadValue()
	{
		if (!string.IsNullOrEmpty(savedAs))
		{
			string val = mValue ?? "";
			if (PlayerPrefs.HasKey(savedAs)) val = PlayerPrefs.GetString(savedAs);
			mLoadSavedValue = false;
			value = val;
		}
	}

	public void SaveValue()
	{
		SaveToPlayerPrefs(mValue);
	}

	protected void SaveToPlayerPrefs(string val)
	{
		if (!string.IsNullOrEmpty(savedAs))
		{
			if (string.IsNullOrEmpty(val)) PlayerPrefs.DeleteKey(savedAs);
			else PlayerPrefs.SetString(savedAs, val);
		}
	}

	protected virtual void OnSelect(bool isSelected)
	{
		if (isSelected)
		{
			if (mDoInit) Init();
			selection = this;
		}
		else if (selection == this)
		{
			selection = null;
		}
		UpdateLabel();
	}

	/// <summary>Typed text: each character is validated and the limit applied.</summary>
	public virtual void Insert(string text)
	{
		if (mDoInit) Init();
		// Characters always go on the end of the value here, and a backspace drops the last one,
		// unlike NGUI, which inserts at the caret and replaces any selected text.
		StringBuilder sb = new StringBuilder(mValue ?? "");
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '\b')
			{
				if (sb.Length > 0) sb.Remove(sb.Length - 1, 1);
				continue;
			}
			if (characterLimit > 0 && sb.Length >= characterLimit) break;
			if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
			else if (validation != Validation.None) c = Validate(sb.ToString(), sb.Length, c);
			if (c == 0) continue;
			sb.Append(c);
		}
		value = sb.ToString();
	}

	protected char Validate(string text, int pos, char ch)
	{
		switch (validation)
		{
			case Validation.Integer:
				if (ch >= '0' && ch <= '9') return ch;
				if (ch == '-' && pos == 0 && text.IndexOf('-') < 0) return ch;
				return (char)0;
			case Validation.Float:
				if (ch >= '0' && ch <= '9') return ch;
				if (ch == '-' && pos == 0 && text.IndexOf('-') < 0) return ch;
				if (ch == '.' && text.IndexOf('.') < 0) return ch;
				return (char)0;
			case Validation.Alphanumeric:
				if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
				return (char)0;
			case Validation.Username:
				if (ch >= 'A' && ch <= 'Z') return (char)(ch - 'A' + 'a');
				if ((ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
				return (char)0;
			case Validation.Name:
				if (char.IsLetter(ch))
				{
					char last = pos > 0 ? text[pos - 1] : ' ';
					return last == ' ' ? char.ToUpper(ch) : char.ToLower(ch);
				}
				if (ch == ' ' && pos > 0 && text[pos - 1] != ' ') return ch;
				if (ch == '\'' && pos > 0 && text.IndexOf('\'') < 0) return ch;
				return (char)0;
			case Validation.Filename:
				if (ch == ':' || ch == '/' || ch == '\\' || ch == '<' || ch == '>' || ch == '|' || ch == '^' || ch == '*' || ch == ';' || ch == '"' || ch == '`' || ch == '\t' || ch == '\n') return (char)0;
				return ch;
		}
		return ch;
	}

	/// <summary>Enter: runs onSubmit.</summary>
	public void Submit()
	{
		if (NGUITools.GetActive(this))
		{
			current = this;
			try
			{
				EventDelegate.Execute(onSubmit);
			}
			finally
			{
				current = null;
			}
			SaveToPlayerPrefs(mValue);
		}
	}

	/// <summary>The submit message (Enter on the selected field) submits.</summary>
	protected virtual void OnSubmit()
	{
		Submit();
	}

	public void RemoveFocus()
	{
		isSelected = false;
	}

	protected void ExecuteOnChange()
	{
		if (current == null && EventDelegate.IsValid(onChange))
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

	/// <summary>Label shows the value (masked for passwords), or defaultText while empty and not selected.</summary>
	public void UpdateLabel()
	{
		if (label == null) return;
		if (mDoInit) Init();
		string text;
		if (string.IsNullOrEmpty(mValue))
		{
			text = isSelected ? "" : mDefaultText;
		}
		else if (inputType == InputType.Password)
		{
			text = new string('*', mValue.Length);
		}
		else
		{
			text = mValue;
		}
		label.text = text;
	}
}
