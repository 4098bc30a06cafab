/*
 * Builds a FlexParameterValueChangeHandler for each sensor. Every handler it creates shares the
 * single notification service given to the factory. Because no delay argument is passed, each
 * handler uses the default 3000 ms delay before a power cycle during batch writes.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling
{
    public class FlexParameterValueChangeHandlerFactory : IFlexParameterValueChangeHandlerFactory
    {
        private readonly INotificationService _notificationService;

        public FlexParameterValueChangeHandlerFactory(INotificationService notificationService)
        {
            // The service is stored without a null check and is used when an edit is refused while
            // changes are pending.
            _notificationService = notificationService;
        }

        public IDeferredParameterValueChangeHandler Create(
            IFlexSensor sensor,
            IVariableSyncEngine syncEngine,
            IBatchWriteProcessHooks batchWriteProcessHooks)
        {
            return new FlexParameterValueChangeHandler(sensor,
                                                       syncEngine,
                                                       batchWriteProcessHooks,
                                                       _notificationService);
        }
    }
}
