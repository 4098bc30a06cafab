using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S3.D2 = 'V_DigitalOutputDiag' - X1, Pin 4; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter3 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter3
    {
        public ShortCircuitDetectionParameter3(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter3>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(3).WithTitle("X1, Pin 4");
    }
}
