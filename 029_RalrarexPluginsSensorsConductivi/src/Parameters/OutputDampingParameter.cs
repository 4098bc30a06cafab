/*
 * Exposes the damping time of the 4–20 mA output as a float parameter in seconds. It wraps
 * FloatParameter and provides a static builder for registration.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class OutputDampingParameter : FloatParameterDecoratorBase, IOutputDampingParameter
    {
        public OutputDampingParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The device slot is sub-index 3 of V_Current_Limit. The 0.001 factor and the second unit
        /// are passed to the builder, which owns the conversion.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<OutputDampingParameter>()
                .WithVariableId("V_Current_Limit")
                .WithSubIndex(3)
                .WithUnit(Unit.Second)
                .WithFactor(0.001)
                .WithTitle("Damping 4-20 mA");
        }
    }
}
