/*
 * A component that only carries a notification text fixed in the constructor.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupNotificationViewModel : DeviceGroupComponentBase
{
    public string NotificationText { get; }

    public DeviceGroupNotificationViewModel(string notificationText)
    {
        NotificationText = notificationText;
    }
}
