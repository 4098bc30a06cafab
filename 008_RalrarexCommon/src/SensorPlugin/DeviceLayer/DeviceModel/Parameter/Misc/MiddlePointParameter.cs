/*
 * Wraps a long parameter as the middle point of the three-point graph variable, reported in
 * percent and titled "Middle point". The decorator base carries all value behaviour of the wrapped
 * LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class MiddlePointParameter : LongParameterDecoratorBase, IMiddlePointParameter
    {
        public MiddlePointParameter(LongParameter parameter)
            : base(parameter)
        {
        }
        /// <summary>
        /// Sub-index 3 sits beside the low edge at sub-index 1 on the same variable. The 2000 ms
        /// interval and percentage unit match that low-edge builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<MiddlePointParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_3PointGraph)
                .WithSubIndex(3)
                .WithTitle("Middle point")
                .WithUnit(Unit.Percentage)
                .WithUpdateIntervalMs(2000);
    }
}
