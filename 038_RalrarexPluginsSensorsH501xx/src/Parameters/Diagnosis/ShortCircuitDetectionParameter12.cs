using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    /// <summary>
    /// S12.D2 = 'V_DigitalOutputDiag' - X5, Pin 2; built like its
    /// siblings 6 to 9, since the models attach it with them.
    /// </summary>
    public class ShortCircuitDetectionParameter12 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter12
    {
        public ShortCircuitDetectionParameter12(BooleanParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter12>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(12).WithTitle("X5, Pin 2");
    }
}
