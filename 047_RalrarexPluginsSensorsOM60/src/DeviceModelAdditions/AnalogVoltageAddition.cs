/*
 * Attaches an output type parameter read from the "V_AnalogOutputSettings" variable, mapping raw
 * value 1 to 0–5 V and 3 to 2–10 V voltage output.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

namespace Ralrarex.Plugins.Sensors.OM60.DeviceModelAdditions
{
    public class AnalogVoltageAddition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            // Only values 1 and 3 get states here; the current addition maps 2 and 4 on the same
            // variable.
            AttachParameter<OutputTypeParameter>()
                .WithVariableId("V_AnalogOutputSettings")
                .WithState(1, OutputTypeParameter.States.Analog0To5V)
                .WithState(3, OutputTypeParameter.States.AnalogVoltage2To10V);
        }
    }
}
