using System;

/// <summary>
/// 演奏中のスクリーンショット撮影の通知.
/// CheckScreenShot registers the action to run when the player takes a screenshot, and
/// StopCheckScreenShot removes it. Taking a screenshot is reported by the platform through
/// OnScreenShot; nothing here watches the screen itself.
/// </summary>
public class NoticeScreenShot
{
	private static NoticeScreenShot _instance;

	public static NoticeScreenShot instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new NoticeScreenShot();
			}
			return _instance;
		}
	}

	private Action screenShotAction;

	/// <summary>監視中かどうか</summary>
	public bool isChecking
	{
		get { return screenShotAction != null; }
	}

	/// <summary>
	/// スクリーンショットが撮られたら action を呼ぶ
	/// </summary>
	public void CheckScreenShot(Action action)
	{
		screenShotAction = action;
	}

	public void StopCheckScreenShot()
	{
		screenShotAction = null;
	}

	/// <summary>
	/// スクリーンショットが撮られた（プラットフォームから呼ばれる）
	/// </summary>
	public void OnScreenShot()
	{
		if (screenShotAction != null)
		{
			screenShotAction();
		}
	}
}
