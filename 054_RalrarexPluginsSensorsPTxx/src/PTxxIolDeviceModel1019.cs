/*
 * Defines an IO-Link PTxx model that adds nothing of its own, so its parameters, commands and
 * signals all come from PTxxIolDeviceModelBase. It is sealed, so no further variant can derive
 * from it.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;

namespace Ralrarex.Plugins.Sensors.PTxx;

public sealed class PTxxIolDeviceModel1019 : PTxxIolDeviceModelBase
{
    /// <summary>
    /// Forwards all four dependencies unchanged to the base constructor.
    /// </summary>
    public PTxxIolDeviceModel1019(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor,
        variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
}
