/*
 * Wraps one boolean short-circuit diagnosis flag in its own type and supplies a static builder
 * that registers it with the device model. The constructor passes the BooleanParameter to the
 * shared diagnosis base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    public interface IShortCircuitDetectionParameter6 : IBooleanParameter
    {
    }

    /// <summary>
    /// S6.D2 = 'V_DigitalOutputDiag' - X2, Pin 2.
    /// </summary>
    public class ShortCircuitDetectionParameter6 : ShortCircuitDetectionParameterBase, IShortCircuitDetectionParameter6
    {
        public ShortCircuitDetectionParameter6(BooleanParameter parameter) : base(parameter) { }

        /// <summary>
        /// Sub-index 6 separates this flag from the other classes reading 'V_DigitalOutputDiag'.
        /// This builder attaches no states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new BoolParameterBuilder<ShortCircuitDetectionParameter6>().WithVariableId("V_DigitalOutputDiag").WithSubIndex(6).WithTitle("X2, Pin 2");
    }
}
