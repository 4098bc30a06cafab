/*
 * Exposes the reflector tolerance, sub-index 1 of V_Reflector, as a long parameter titled
 * Tolerance. The constructor passes the wrapped parameter to the decorator base, and GetBuilder
 * describes the parameter for whatever creates it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector
{
    public class ReflectorToleranceParameter : LongParameterDecoratorBase,
        IReflectorToleranceParameter
    {
        public ReflectorToleranceParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Position reads sub-index 2 of V_Reflector, so a change to either sub-index must keep
            // the two apart.
            return new LongParameterBuilder<ReflectorToleranceParameter>()
                .WithVariableId("V_Reflector")
                .WithSubIndex(1)
                .WithTitle("Tolerance");
        }
    }
}
