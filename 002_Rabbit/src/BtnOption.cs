/*
 * Describes a button: its label, sound effect ID, click action and font size. Done runs the action
 * only when one is set.
 */
using System;

public class BtnOption
{
	public string name
	{
		get;
		protected set;
	}

	public APP_DEFINE.SE_ID seId
	{
		get;
		protected set;
	}

	public Action action
	{
		get;
		protected set;
	}

	public int fontSize
	{
		get;
		private set;
	}

	public BtnOption(string name, APP_DEFINE.SE_ID seId, Action action, int fontSize = 0)
	{
		this.name = name;
		this.seId = seId;
		this.action = action;
		this.fontSize = fontSize;
	}

	/// <summary>
	/// Uses the NONE label and sound and leaves the action null, so Done does nothing.
	/// </summary>
	public BtnOption()
	{
		name = MESSAGE_DEFINE.BUTTON.NONE;
		seId = APP_DEFINE.SE_ID.NONE;
	}

	public virtual void Done()
	{
		action?.Invoke();
	}
}
