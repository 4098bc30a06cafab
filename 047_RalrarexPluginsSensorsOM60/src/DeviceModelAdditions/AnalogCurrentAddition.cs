/*
 * Attaches an output type parameter read from the "V_AnalogOutputSettings" variable, mapping raw
 * value 2 to 0–20 mA and 4 to 4–20 mA current output.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

namespace Ralrarex.Plugins.Sensors.OM60.DeviceModelAdditions
{
    public class AnalogCurrentAddition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            // Only values 2 and 4 get states here; the voltage addition maps 1 and 3 on the same
            // variable.
            AttachParameter<OutputTypeParameter>()
                .WithVariableId("V_AnalogOutputSettings")
                .WithState(2, OutputTypeParameter.States.AnalogCurrent0To20Ma)
                .WithState(4, OutputTypeParameter.States.Analog4To20mA);
        }
    }
}
