/*
 * Defines an abstract Uxxx device model base that adds a reflector feature on top of the common
 * distance, quality, teach, LED and temperature additions. Parameter attachment is left to the
 * base class.
 */
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.Bases;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public abstract class UxxxTeachModeSettingsAndReflectorDeviceModelBase : UxxxExceptUF300DeviceModelBase
{
    /// <summary>
    /// Internal sensor-less constructor, usable only within this assembly.
    /// </summary>
    internal UxxxTeachModeSettingsAndReflectorDeviceModelBase(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected UxxxTeachModeSettingsAndReflectorDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // Created before the array so the same DistanceAddition is both passed to
        // ReflectorAddition and listed. The reflector is therefore tied to the registered distance
        // addition.
        var distance = new DistanceAddition();
        
        return new IDeviceModelAddition[]
        {
            new QualityAddition(),
            new SonicConeAddition(),
            new ReflectorAddition(distance),
            new QTeachAddition(),
            new BlueLedAddition(),
            new RedLedAddition(),
            new TeachFlagSp12Addition(),
            new TemperatureSettingsAddition(),
            distance,
        };
    }
}
