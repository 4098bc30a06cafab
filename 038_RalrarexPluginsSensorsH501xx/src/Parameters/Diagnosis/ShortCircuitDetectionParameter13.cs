using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S13.D2 = 'V_DigitalOutputDiag' - X6, Pin 4; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter13 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter13
    {
        public ShortCircuitDetectionParameter13(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter13>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(13).WithTitle("X6, Pin 4");
    }
}
