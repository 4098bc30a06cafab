/*
 * Wraps a long parameter as the low-edge point of the three-point graph variable, reported in
 * percent and titled "Low edge".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class LowEdgeParameter : LongParameterDecoratorBase, ILowEdgeParameter
    {
        public LowEdgeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 1 pairs with the middle point at sub-index 3 of the same variable. Both
        /// refresh every 2000 ms, twice the interval used by the process-value parameters.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LowEdgeParameter>()
                .WithVariableId(VariableIdentifier.V_3PointGraph).WithSubIndex(1)
                .WithTitle("Low edge")
                .WithUnit(Unit.Percentage)
                .WithUpdateIntervalMs(2000);
    }
}
