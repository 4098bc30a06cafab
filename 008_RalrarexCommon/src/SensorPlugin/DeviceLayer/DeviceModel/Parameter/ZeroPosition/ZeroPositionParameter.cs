/*
 * Declares the zero position as a long parameter on sub-index 1 of V_ZeroPosition, titled and
 * shown in millimetres with three decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class ZeroPositionParameter : LongParameterDecoratorBase, IZeroPositionParameter
    {
        public ZeroPositionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Unit and NumberFormat are set here as initializer properties, where the other long
        /// parameters use fluent extension calls.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ZeroPositionParameter>
            {
                Id = "V_ZeroPosition",
                SubIndex = 1,
                Title = "Zero position",
                Unit = Unit.Millimeter,
                NumberFormat = NumberFormat.ThreeDecimal
            };
        }
    }
}
