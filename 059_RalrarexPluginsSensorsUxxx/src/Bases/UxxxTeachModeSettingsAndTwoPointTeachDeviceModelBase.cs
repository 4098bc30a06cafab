/*
 * Defines an abstract Uxxx device model base for static two-point teaching, with a second digital
 * output and a level range in place of the distance, quality and sonic cone additions.
 * CreateModelAdditions builds that feature list. AttachParameters adds the input mode, beam range
 * and both output circuit parameters after the base ones. Outputs 1 and 2 both read
 * V_OutputSettings, output 2 at sub-index 11.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using DeviceState = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState;

public abstract class UxxxTeachModeSettingsAndTwoPointTeachDeviceModelBase : UxxxExceptUF300DeviceModelBase
{
    /// <summary>
    /// Internal sensor-less constructor, restricted to this assembly.
    /// </summary>
    internal UxxxTeachModeSettingsAndTwoPointTeachDeviceModelBase(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }
    
    protected UxxxTeachModeSettingsAndTwoPointTeachDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        // No DistanceAddition is created here, so nothing in this list depends on a shared
        // instance.
        return new IDeviceModelAddition[]
        {
            new TeachStatic2PointAddition(),
            new DigitalOutput2Addition(),
            new QTeachAddition(),
            new BlueLedAddition(),
            new TeachFlagSp12Addition(),
            new TemperatureSettingsAddition(),
            new LevelAddition(levelMinRangeValue: 0, levelMaxRangeValue: 0xFFFF),
        };
    }
    
    protected override void AttachParameters()
    {
        base.AttachParameters();
        
        // Unlike the output circuits below, no variable ID is given here. Values 0 and 1 pair with
        // PnpNo and PnpNc.
        this.AttachParameter<DigitalInputModeParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0, DigitalInputModeParameter.States.PnpNo),
                new DeviceState(1, DigitalInputModeParameter.States.PnpNc),
            });
        
        // Takes its states from the parameter's own States type rather than from an overwritten
        // list.
        this.AttachParameter<BeamRangeDistanceParameter>()
            .WithStates<BeamRangeDistanceParameter.States>();
        
        // Output 1 accepts two circuit states, 1 for PnpNo and 2 for PnpNc, while output 2 below
        // keeps only PnpNo.
        this.AttachParameter<DigitalOutput1CircuitParameter>()
            .WithVariableId("V_OutputSettings")
            .WithOverwritingStates(new[]
            {
                new DeviceState(1, DigitalOutputCircuitParameterBase.States.PnpNo),
                new DeviceState(2, DigitalOutputCircuitParameterBase.States.PnpNc),
            });

        // Uses the same variable as output 1 but at sub-index 11, which separates the two outputs'
        // settings.
        this.AttachParameter<DigitalOutput2CircuitParameter>()
            .WithVariableId("V_OutputSettings")
            .WithSubIndex(11)
            .WithOverwritingStates(new[] { new DeviceState(1, DigitalOutputCircuitParameterBase.States.PnpNo) });
    }
}
