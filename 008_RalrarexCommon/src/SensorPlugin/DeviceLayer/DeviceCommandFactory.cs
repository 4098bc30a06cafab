/*
 * Builds DeviceCommand instances. When the caller asks for user notification, it wraps each one in
 * a NotifyingDeviceCommand that uses the notification service given to the factory.
 */
using System;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class DeviceCommandFactory : IDeviceCommandFactory
    {
        private readonly INotificationService _notificationService;

        public DeviceCommandFactory(INotificationService notificationService)
        {
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
        }

        public IDeviceCommand Create(string title, ulong value, string variableId, bool notifyUser)
        {
            var deviceCommand = new DeviceCommand(title, value, variableId);

            if (!notifyUser)
            {
                // With notifyUser false the bare command is returned, and the notification service
                // plays no part.
                return deviceCommand;
            }

            return new NotifyingDeviceCommand(deviceCommand, _notificationService);
        }
    }
}
