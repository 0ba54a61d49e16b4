/*
 * One Android local notification. The constructor stores the time, title, ticker, body and icon
 * ID. SetLocalNotification turns them into plugin data and registers it, and
 * AllResetLocalNotification unregisters every notification through the same plugin.
 */
using System;

using UnityEngine;

/// <summary>
/// Android のローカル通知(1件).
/// 登録と全解除は Rabbit.LocalNotification.LocalNotificationAndroid のプラグイン呼び出しを使う.
/// </summary>
public class LocalNotificationAndroid : LocalNotificationBase
{
	/// <summary>通知する時刻(端末時刻)</summary>
	public DateTime notifyTime { get; private set; }
	public string title { get; private set; }
	public string ticker { get; private set; }
	/// <summary>通知アイコンのID(プラグインには渡されない)</summary>
	public int iconId { get; private set; }

	public LocalNotificationAndroid(DateTime notifyTime, string title, string ticker, string message, int iconId)
	{
		this.notifyTime = notifyTime;
		this.title = title;
		this.ticker = ticker;
		// The message is kept in the inherited alertBody field.
		this.alertBody = message;
		this.iconId = iconId;
	}

	/// <summary>
	/// 通知を登録する. secondsForAndroid が 0 以下なら notifyTime までの秒数で登録する.
	/// </summary>
	public override void SetLocalNotification(int priority = 0, int secondsForAndroid = 0)
	{
		// For example, secondsForAndroid 60 fires after 60 seconds whatever notifyTime is, while 0
		// falls back to GetRequiredSeconds(notifyTime).
		int fireSeconds = secondsForAndroid > 0 ? secondsForAndroid : GetRequiredSeconds(notifyTime);
		var data = Rabbit.LocalNotification.LocalNotificationData.Builder.Create()
			.SetAndroidPriority(priority)
			.Build(fireSeconds, title, alertBody, ticker);
		// A new plugin wrapper is created on each call, and iconId is not part of the built data.
		new Rabbit.LocalNotification.LocalNotificationAndroid().Register(data);
	}

	public override void AllResetLocalNotification()
	{
		new Rabbit.LocalNotification.LocalNotificationAndroid().UnregisterAll();
	}
}
