/*
 * Defines an abstract Uxxx device model base with both LED additions and an analog output driven
 * by the distance addition. CreateModelAdditions builds the feature list. AttachParameters adds
 * the digital input mode, read from V_OutputSettings, with a single listed state. Derived models
 * inherit both overrides through either constructor.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

public abstract class UxxxTeachModeSettingsAndDeviceStateNoneDeviceModelBase : UxxxExceptUF300DeviceModelBase
{
    /// <summary>
    /// Internal sensor-less constructor, so only this assembly can use it; the arguments go
    /// unchanged to the base.
    /// </summary>
    internal UxxxTeachModeSettingsAndDeviceStateNoneDeviceModelBase(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
    
    protected UxxxTeachModeSettingsAndDeviceStateNoneDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
    
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // One DistanceAddition instance is both listed and handed to AnalogOutputAddition. The
        // analog output therefore refers to the same distance addition that is registered, not to
        // a separate copy.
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
            new AnalogOutputAddition(distance, false),
        };
    }
    
    protected override void AttachParameters()
    {
        base.AttachParameters();
        
        // The input mode lists only device value 0, paired with PnpNo, so PnpNo is its sole
        // overwritten state.
        this.AttachParameter<DigitalInputModeParameter>()
            .WithVariableId("V_OutputSettings")
            .WithOverwritingStates(new List<DeviceState> { new DeviceState(0, DigitalInputModeParameter.States.PnpNo) });
    }
}
