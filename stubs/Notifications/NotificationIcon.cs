// Stand-in for the Simple Android Notifications asset's icons (Assets.SimpleAndroidNotifications.NotificationIcon): a plain stand-in.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Biohazard,
        Clock,
        Cloud,
        Coin,
        Message
    }
}
