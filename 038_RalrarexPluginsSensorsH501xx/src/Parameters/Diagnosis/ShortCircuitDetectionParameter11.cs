using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S11.D2 = 'V_DigitalOutputDiag' - X5, Pin 4; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter11 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter11
    {
        public ShortCircuitDetectionParameter11(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter11>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(11).WithTitle("X5, Pin 4");
    }
}
