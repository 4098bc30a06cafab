using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    /// <summary>
    /// Offset of the second teach point: sub-index 2 of the teach point offset variable, beside the
    /// first (<see cref="TeachPointOffsetParameter"/>), with its unit and signed 16-bit range.
    /// </summary>
    public class TeachPoint2OffsetParameter : LongParameterDecoratorBase, ITeachPoint2OffsetParameter
    {
        public TeachPoint2OffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TeachPoint2OffsetParameter>()
                .WithVariableId("V_TeachPointOffset")
                .WithSubIndex(2)
                .WithTitle("Teach point 2 offset")
                .WithUnit(Unit.Percentage)
                .WithMinLimit(-32768)
                .WithMaxLimit(+32767);
        }
    }
}
