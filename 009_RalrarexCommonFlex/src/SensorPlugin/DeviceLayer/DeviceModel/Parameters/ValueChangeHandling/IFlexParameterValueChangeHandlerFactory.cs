/*
 * Creates a deferred parameter value-change handler for a Flex sensor and its variable sync
 * engine, supplying IBatchWriteProcessHooks that run at the initializing, downloaded and finished
 * stages of a batch write.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

public interface IFlexParameterValueChangeHandlerFactory
{
    IDeferredParameterValueChangeHandler Create(
        IFlexSensor sensor,
        IVariableSyncEngine syncEngine,
        IBatchWriteProcessHooks batchWriteProcessHooks);
}
