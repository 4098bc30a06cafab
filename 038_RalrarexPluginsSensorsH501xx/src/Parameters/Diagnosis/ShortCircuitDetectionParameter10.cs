using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S10.D2 = 'V_DigitalOutputDiag' - X4, Pin 2; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter10 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter10
    {
        public ShortCircuitDetectionParameter10(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter10>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(10).WithTitle("X4, Pin 2");
    }
}
