using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S15.D2 = 'V_DigitalOutputDiag' - X7, Pin 4; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter15 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter15
    {
        public ShortCircuitDetectionParameter15(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter15>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(15).WithTitle("X7, Pin 4");
    }
}
