/*
 * Attaches the circuit, source and logic parameters of the second digital output. Only the source
 * gets a custom state list.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the second digital output, its source taking the states of the first output's source.
/// </summary>
public class DigitalOutputAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DigitalOutput2CircuitParameter>();
        // WithOverwritingStates replaces the source's state list with three entries, mapping
        // device values 0, 100 and 400 to switching point, on delay and off delay. Any other
        // device value has no state here.
        AttachParameter<DigitalOutput2SourceParameter>()
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, DigitalOutput2SourceParameter.States.SwitchingPoint),
                new DeviceState(100, DigitalOutput2SourceParameter.States.OnDelay),
                new DeviceState(400, DigitalOutput2SourceParameter.States.OffDelay)
            });
        AttachParameter<DigitalOutput2LogicParameter>();
    }
}
