/*
 * Sets up the second digital output on the device model. It first maps a red LED mode state to
 * output 2, then attaches the output's circuit and source parameters. Circuit and source share the
 * variable V_OutputSettings and differ only in sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class DigitalOutput2Addition : DeviceModelAdditionBase, IDigitalOutput2Addition
    {
        public override void AttachParameters()
        {
            // Device value 2 of the red LED mode maps to the Output2 state.
            DeviceModel.AttachParameter<RedLedModeParameter>()
                .WithState(2, LedModeParameterBase.States.Output2);

            // Sub-index 11 of the shared variable; device value 1 maps to High and 2 to Low, given
            // as overwriting states.
            DeviceModel.AttachParameter<DigitalOutput2CircuitParameter>()
                .WithVariableId("V_OutputSettings")
                .WithSubIndex(11)
                .WithOverwritingStates(new[]
                {
                    new DeviceState(1, DigitalOutputCircuitParameterBase.States.High),
                    new DeviceState(2, DigitalOutputCircuitParameterBase.States.Low)
                });

            // Sub-index 12 of the shared variable; device values 100, 200 and 400 map to the three
            // source states in the order listed.
            DeviceModel.AttachParameter<DigitalOutput2SourceParameter>()
                .WithVariableId("V_OutputSettings")
                .WithSubIndex(12)
                .WithState(new DeviceState(100, DigitalOutputSourceParameterBase.States.DistanceWithinSSPOrWindow))
                .WithState(new DeviceState(200, DigitalOutputSourceParameterBase.States.DistanceOutsideSSWOrWindow))
                .WithState(new DeviceState(400, DigitalOutputSourceParameterBase.States.TemperatureWarn));
        }
    }
}
