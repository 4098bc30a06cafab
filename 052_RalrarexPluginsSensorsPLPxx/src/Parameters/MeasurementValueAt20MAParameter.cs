/*
 * Defines a float-typed device parameter for the measurement value that maps to 20 mA. The empty
 * interface serves as its typed key, and the class wraps a FloatParameter as a decorator. The
 * static GetBuilder describes where the value sits in the device model, what range it accepts and
 * its title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="MeasurementValueAt20MAParameter"/>.
    /// </summary>
    public interface IMeasurementValueAt20MAParameter : IFloatParameter
    {
    }

    public class MeasurementValueAt20MAParameter : FloatParameterDecoratorBase, IMeasurementValueAt20MAParameter
    {
        /// <summary>
        /// The wrapped FloatParameter is passed straight to the decorator base; this class adds no
        /// state of its own.
        /// </summary>
        public MeasurementValueAt20MAParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses sub-index 5 of V_Analog_Output_Scale, while the 4 mA value uses sub-index 3 of
            // the same variable. Both accept -33000 to 33000.
            return new FloatParameterBuilder<MeasurementValueAt20MAParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(5)
                .WithMinLimit(-33000)
                .WithMaxLimit(33000)
                .WithTitle("Measurement at 20 mA");
        }
    }
}
