using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S14.D2 = 'V_DigitalOutputDiag' - X6, Pin 2; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter14 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter14
    {
        public ShortCircuitDetectionParameter14(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter14>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(14).WithTitle("X6, Pin 2");
    }
}
