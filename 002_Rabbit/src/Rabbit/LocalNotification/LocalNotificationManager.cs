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
		/// This creates the Android back end on Android and the editor back end elsewhere. It is never
		/// null here, so the null checks in Register and UnregisterAll never return early.
		/// </summary>
		public static LocalNotificationManager GetInstance()
        {
            if (instance == null)
            {
                ILocalNotification notification = null;
                // The Java object is only created on Android, not in the Unity editor.
                notification = Application.platform == RuntimePlatform.Android ? (ILocalNotification)new LocalNotificationAndroid() : new LocalNotificationEditor();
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
