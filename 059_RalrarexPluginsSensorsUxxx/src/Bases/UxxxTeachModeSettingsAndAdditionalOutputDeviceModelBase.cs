/*
 * Defines an abstract Uxxx device model base that adds a second digital output to the common
 * feature set. CreateModelAdditions supplies the feature additions, including
 * DigitalOutput2Addition. AttachParameters extends the base parameters with circuit settings for
 * both digital outputs, and both read the V_OutputSettings variable. Derived sensor models pick
 * one of the two constructors and inherit both overrides.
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

public abstract class UxxxTeachModeSettingsAndAdditionalOutputDeviceModelBase : UxxxExceptUF300DeviceModelBase
{
    /// <summary>
    /// Sensor-less constructor; being internal, only code in this assembly can build the model
    /// without an ISensor, and every argument goes unchanged to the base.
    /// </summary>
    internal UxxxTeachModeSettingsAndAdditionalOutputDeviceModelBase(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Protected constructor for derived models bound to a concrete sensor.
    /// </summary>
    protected UxxxTeachModeSettingsAndAdditionalOutputDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Builds a new array and new instances on each call. Unlike most sibling bases here, this set
    /// has no RedLedAddition but includes DigitalOutput2Addition.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
    {
        var distance = new DistanceAddition();

        return new IDeviceModelAddition[]
        {
            new QualityAddition(),
            new SonicConeAddition(),
            new DigitalOutput2Addition(),
            new QTeachAddition(),
            new BlueLedAddition(),
            new TeachFlagSp12Addition(),
            new TemperatureSettingsAddition(),
            distance,
        };
    }

    protected override void AttachParameters()
    {
        // Base parameters are attached first; the calls below only add to them.
        base.AttachParameters();

        // Output 1 lists a single circuit state, pairing device value 1 with PnpNo.
        this.AttachParameter<DigitalOutput1CircuitParameter>()
            .WithVariableId("V_OutputSettings")
            .WithOverwritingStates(new[] { new DeviceState(1, DigitalOutputCircuitParameterBase.States.PnpNo) });

        // Output 2 reads the same variable at sub-index 11, which keeps its entry apart from
        // output 1, and is limited to the same single PnpNo state.
        this.AttachParameter<DigitalOutput2CircuitParameter>()
            .WithVariableId("V_OutputSettings")
            .WithSubIndex(11)
            .WithOverwritingStates(new[] { new DeviceState(1, DigitalOutputCircuitParameterBase.States.PnpNo) });
    }
}
