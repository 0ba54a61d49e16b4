/*
 * Non-Android back end that simulates notifications with UniRx timers. Register logs the data
 * after FireSeconds, and UnregisterAll disposes every timer that is still pending.
 */
using UnityEngine;
using System;
using UniRx;
namespace Rabbit.LocalNotification
{
    public class LocalNotificationEditor : ILocalNotification
    {
        private readonly UniRx.CompositeDisposable disposables;

        public LocalNotificationEditor()
        {
            // The capacity is the number of ids minus None, and only sets the starting size.
            int count = Enum.GetValues(typeof(LocalNotificationId)).Length - 1;
            disposables = new UniRx.CompositeDisposable(count);
        }

        public void Register(LocalNotificationData localNotificationData)
        {
            UniRx.Observable.Timer(TimeSpan.FromSeconds(localNotificationData.FireSeconds))
                .Subscribe(_ =>
                {
                    AppDebug.Log(localNotificationData.ToString());
                })
                .AddTo(disposables);
            AppDebug.Log("[LocalNotification] Notification is registerd.");
        }

        public void UnregisterAll()
        {
            // Clear disposes the pending timers so they never log, and leaves the collection
            // usable for later Register calls.
            disposables.Clear();
            AppDebug.Log("[LocalNotification] All schedules and notifications are unregisterd.");
        }
    }
}
