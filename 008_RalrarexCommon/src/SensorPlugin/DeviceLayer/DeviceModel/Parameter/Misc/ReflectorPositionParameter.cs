/*
 * Exposes the reflector position, sub-index 2 of V_Reflector, as a long parameter titled Position.
 * The constructor passes the wrapped parameter to the decorator base, and GetBuilder describes the
 * parameter for whatever creates it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector
{
    public class ReflectorPositionParameter : LongParameterDecoratorBase,
        IReflectorPositionParameter
    {
        public ReflectorPositionParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of the same variable holds the tolerance, so the two parameters differ
            // only in sub-index and title, and neither sets a unit or limits.
            return new LongParameterBuilder<ReflectorPositionParameter>()
                .WithVariableId("V_Reflector")
                .WithSubIndex(2)
                .WithTitle("Position");
        }
    }
}
