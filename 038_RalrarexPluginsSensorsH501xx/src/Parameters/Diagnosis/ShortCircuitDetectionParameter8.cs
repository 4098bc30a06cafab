/*
 * Gives one boolean short-circuit diagnosis flag its own type and a static builder that describes
 * it to the device model. The constructor passes the BooleanParameter to the shared diagnosis base
 * class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    public interface IShortCircuitDetectionParameter8 : IBooleanParameter
    {
    }

    /// <summary>
    /// S8.D2 = 'V_DigitalOutputDiag' - X3, Pin 2.
    /// </summary>
    public class ShortCircuitDetectionParameter8 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter8
    {
        public ShortCircuitDetectionParameter8(BooleanParameter parameter) : base(parameter) { }

        /// <summary>
        /// Sub-index 8 separates this flag from the other classes reading 'V_DigitalOutputDiag'.
        /// This builder attaches no states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter8>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(8).WithTitle("X3, Pin 2");
    }
}
