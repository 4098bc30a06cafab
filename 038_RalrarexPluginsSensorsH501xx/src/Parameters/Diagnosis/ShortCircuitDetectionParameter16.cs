using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S16.D2 = 'V_DigitalOutputDiag' - X7, Pin 2; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter16 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter16
    {
        public ShortCircuitDetectionParameter16(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter16>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(16).WithTitle("X7, Pin 2");
    }
}
