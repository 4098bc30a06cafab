using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    /// <summary>
    /// Teach flag of teach point 1 of switch point 2: sub-index 4 of the teach result, after the
    /// flags of switch point 1 (sub-indices 2 and 3).
    /// </summary>
    public class TeachFlagSp2Tp1Parameter : BooleanParameterDecoratorBase, ITeachFlagSp2Tp1Parameter
    {
        public TeachFlagSp2Tp1Parameter(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<TeachFlagSp2Tp1Parameter>
            {
                Id = "V_TeachStatus",
                SubIndex = 4
            };
        }
    }
}
