using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S5.D2 = 'V_DigitalOutputDiag' - X2, Pin 4; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter5 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter5
    {
        public ShortCircuitDetectionParameter5(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter5>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(5).WithTitle("X2, Pin 4");
    }
}
