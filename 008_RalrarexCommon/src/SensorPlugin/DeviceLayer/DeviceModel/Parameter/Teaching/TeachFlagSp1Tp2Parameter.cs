/*
 * Declares the teach flag for SP1 teach point 2 as a boolean parameter on sub-index 3 of
 * V_TeachStatus.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class TeachFlagSp1Tp2Parameter : BooleanParameterDecoratorBase, ITeachFlagSp1Tp2Parameter
    {
        public TeachFlagSp1Tp2Parameter(BooleanParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 3 lies between the SP1 flags on 2 and the SP2 flag on 4 within the same
        /// V_TeachStatus variable.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<TeachFlagSp1Tp2Parameter>
            {
                Id = "V_TeachStatus",
                SubIndex = 3
            };
        }
    }
}
