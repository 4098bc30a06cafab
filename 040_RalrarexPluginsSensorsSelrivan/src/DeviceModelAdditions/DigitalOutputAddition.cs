/*
 * Configures digital output 2 by attaching its circuit and source parameters, each with an
 * explicit table mapping raw device values to named states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;

public class DigitalOutputAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        // Only one state is declared for the circuit: raw value 2 maps to PushPull.
        DeviceModel.AttachParameter<DigitalOutput2CircuitParameter>()
            .WithState(new DeviceState(2, DigitalOutputCircuitParameterBase.States.PushPull));
        // Source values step by 100: 0 is None, and 100, 200, 300 and 400 select Ssc1 to Ssc4 in
        // order.
        DeviceModel.AttachParameter<DigitalOutput2SourceParameter>()
            .WithState(new DeviceState(0, DigitalOutputSourceParameterBase.States.None))
            .WithState(new DeviceState(100, DigitalOutputSourceParameterBase.States.Ssc1))
            .WithState(new DeviceState(200, DigitalOutputSourceParameterBase.States.Ssc2))
            .WithState(new DeviceState(300, DigitalOutputSourceParameterBase.States.Ssc3))
            .WithState(new DeviceState(400, DigitalOutputSourceParameterBase.States.Ssc4));
    }
}
