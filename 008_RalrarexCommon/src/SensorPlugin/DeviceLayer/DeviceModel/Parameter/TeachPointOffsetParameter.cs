/*
 * Declares the teach point offset as a long parameter and describes, through a fluent builder, the
 * device variable it maps to, its unit and its range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class
        TeachPointOffsetParameter : LongParameterDecoratorBase, ITeachPointOffsetParameter
    {
        public TeachPointOffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The limits -32768 and +32767 are the range of a signed 16-bit integer; the value is
        /// shown in percent and bound to sub-index 1 of V_TeachPointOffset.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new
                    LongParameterBuilder<TeachPointOffsetParameter>()
                .WithVariableId("V_TeachPointOffset")
                .WithSubIndex(1)
                .WithTitle("Teach point offset")
                .WithUnit(Unit.Percentage)
                .WithMinLimit(-32768)
                .WithMaxLimit(+32767);
        }
    }
}
