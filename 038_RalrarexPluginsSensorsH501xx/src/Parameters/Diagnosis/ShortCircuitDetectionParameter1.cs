/*
 * Exposes one diagnostic boolean device parameter as its own interface type by wrapping a
 * BooleanParameter and supplying the builder that describes it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    ///<inheritdoc cref="IShortCircuitDetectionParameter1"/>
    public class ShortCircuitDetectionParameter1 : BooleanParameterDecoratorBase, IShortCircuitDetectionParameter1
    {
        /// <summary>
        /// Hands the wrapped parameter to the base class unchanged; this class keeps no state of
        /// its own.
        /// </summary>
        public ShortCircuitDetectionParameter1(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call starts a new builder bound to sub-index 1 of V_DigitalOutputDiag, and the
            // generic argument ties it to this class.
            return new BoolParameterBuilder<ShortCircuitDetectionParameter1>()
                .WithVariableId("V_DigitalOutputDiag")
                .WithSubIndex(1)
                .WithTitle("X0, Pin 4");
        }
    }
}
