using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S2.D2 = 'V_DigitalOutputDiag' - X0, Pin 2; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter2 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter2
    {
        public ShortCircuitDetectionParameter2(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter2>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(2).WithTitle("X0, Pin 2");
    }
}
