using UnityEngine;

namespace Rabbit.LocalNotification
{
    public class LocalNotificationManager
    {
        private static LocalNotificationManager instance;
        private readonly ILocalNotification localNotification;

        private LocalNotificationManager(ILocalNotification localNotification)
        {
            this.localNotification = localNotification;
        }

		/// <summary>
		/// This always creates the Android back end. It is never null here, so the null checks in
		/// Register and UnregisterAll never return early.
		/// </summary>
		public static LocalNotificationManager GetInstance()
        {
            if (instance == null)
            {
                ILocalNotification notification = null;
                // The editor back end is never chosen here, so running in the Unity editor still
                // creates the Java object.
                notification = new LocalNotificationAndroid();
                instance = new LocalNotificationManager(notification);
            }
            return instance;
        }

        public void Register(LocalNotificationData localNotificationData)
        {
            if (localNotification == null) return;
            localNotification.Register(localNotificationData);
        }

        public void UnregisterAll()
        {
            if (localNotification == null) return;
            localNotification.UnregisterAll();
        }
    }
}
