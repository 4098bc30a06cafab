/*
 * Defines an abstract Uxxx device model base whose feature set covers distance, quality, sonic
 * cone, teach, LED and temperature additions, with no analog output and no extra parameters. It
 * overrides only CreateModelAdditions, so parameter attachment comes unchanged from
 * UxxxExceptUF300DeviceModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.Bases;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

public abstract class UxxxTeachModeSettingsAndNoPointScalerDeviceModelBase : UxxxExceptUF300DeviceModelBase
{
    /// <summary>
    /// Internal, so only this assembly can build the model without an ISensor; the arguments go
    /// unchanged to the base.
    /// </summary>
    internal UxxxTeachModeSettingsAndNoPointScalerDeviceModelBase(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected UxxxTeachModeSettingsAndNoPointScalerDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Each call builds fresh instances. DistanceAddition is listed on its own here because no
    /// other addition in this list takes it as an argument.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        var distance = new DistanceAddition();
        
        return new IDeviceModelAddition[]
        {
            new QualityAddition(),
            new SonicConeAddition(),
            new QTeachAddition(),
            new BlueLedAddition(),
            new RedLedAddition(),
            new TeachFlagSp12Addition(),
            new TemperatureSettingsAddition(),
            distance,
        };
    }
}
