/*
 * Registers local notifications one at a time and removes them all together.
 */
namespace Rabbit.LocalNotification
{
    public interface ILocalNotification
    {
        
        void Register(LocalNotificationData localNotificationData);
        
        void UnregisterAll();
        
    }
}
