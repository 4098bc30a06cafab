/*
 * Defines an abstract Uxxx device model base with both LEDs, an analog output tied to the distance
 * addition, and a digital input mode with three listed states. CreateModelAdditions supplies the
 * feature list. AttachParameters adds the input mode parameter, read from V_OutputSettings, after
 * the base parameters, and derived models inherit both overrides.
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

public abstract class UxxxTeachModeSettingsAndThreeDeviceStatesDeviceModelBase : UxxxExceptUF300DeviceModelBase
{
    /// <summary>
    /// Internal, so only this assembly can create the model without an ISensor.
    /// </summary>
    internal UxxxTeachModeSettingsAndThreeDeviceStatesDeviceModelBase(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
    
    protected UxxxTeachModeSettingsAndThreeDeviceStatesDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
    
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // This instance is listed on its own and also passed to AnalogOutputAddition, so both
        // refer to one distance addition.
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
            new AnalogOutputAddition(distance, true),
        };
    }
    
    protected override void AttachParameters()
    {
        base.AttachParameters();
        
        // Device values 0, 1 and 2 pair with PnpNo, PnpNc and PnpNoOrNc. A raw value of 2, for
        // example, corresponds to PnpNoOrNc.
        this.AttachParameter<DigitalInputModeParameter>()
            .WithVariableId("V_OutputSettings")
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0, DigitalInputModeParameter.States.PnpNo),
                new DeviceState(1, DigitalInputModeParameter.States.PnpNc),
                new DeviceState(2, DigitalInputModeParameter.States.PnpNoOrNc),
            });
    }
}
