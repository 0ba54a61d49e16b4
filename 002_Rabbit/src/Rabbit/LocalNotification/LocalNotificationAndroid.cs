/*
 * Android back end that forwards to a Java plugin class through AndroidJavaObject. Register passes
 * the notification's fields to the static SendNotification, and UnregisterAll calls
 * CancelNotification once for each LocalNotificationId except None.
 */
using UnityEngine;

namespace Rabbit.LocalNotification
{
    public class LocalNotificationAndroid : ILocalNotification
    {
        private const string ClassName = "com.briratia.plugin.LocalNotification";
        private readonly AndroidJavaObject androidJavaObject;

        public LocalNotificationAndroid()
        {
            androidJavaObject = new AndroidJavaObject(ClassName);
        }

        public void Register(LocalNotificationData localNotificationData)
        {
            // The argument order has to match the Java method's parameters.
            androidJavaObject.CallStatic("SendNotification", 
                localNotificationData.Ticker, 
                localNotificationData.ContentTitle, 
                localNotificationData.ContentText,
                localNotificationData.AndroidChannelName,
                localNotificationData.FireSeconds,
                localNotificationData.AndroidRequestCode,
                localNotificationData.AndroidPriority
            );
        }

        public void UnregisterAll()
        {
            foreach (LocalNotificationId id in System.Enum.GetValues(typeof(LocalNotificationId))) {
                if (id == LocalNotificationId.None) continue;
                int value = (int)id;
                // The cancel is keyed by the enum's integer value.
                androidJavaObject.CallStatic("CancelNotification", value);
            }
        }
    }
}
