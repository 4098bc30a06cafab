/*
 * Sets the slope degree range reported by GIMxxxDeviceModel1DimBase subclasses to 0 through 360.
 * Construction, signals and parameters come unchanged from GIMxxxDeviceModelBase.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

namespace Ralrarex.Plugins.Sensors.GIMxxx;

/// <summary>
/// It is abstract, so only concrete device models derive from it, and it adds no fields or
/// registrations of its own.
/// </summary>
public abstract class GIMxxxDeviceModel1DimBase : GIMxxxDeviceModelBase
{
    /// <summary>
    /// Hands all four dependencies straight to the base constructor, with no checks or storage
    /// here.
    /// </summary>
    protected GIMxxxDeviceModel1DimBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// A lower bound of 0 with the upper bound of 360 gives a 360-degree span, one full turn with
    /// no negative values.
    /// </summary>
    public override int SlopeMinDegreeRange => 0;

    public override int SlopeMaxDegreeRange => 360;
}
