/*
 * Declares a sealed device model that reuses AxMultiDeviceModelAoBase unchanged, the same base as
 * AxMultiDeviceModel101033, so the two differ only in class name and share every attached member.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Plugins.Sensors.AxMulti.Base;

namespace Ralrarex.Plugins.Sensors.AxMulti;

public sealed class AxMultiDeviceModel264128 : AxMultiDeviceModelAoBase
{
    /// <summary>
    /// Forwards sensor, sync manager, command factory and builder container to the base constructor
    /// unchanged; the body is empty.
    /// </summary>
    public AxMultiDeviceModel264128(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
}
