/*
 * Declares the SP2 teach flag as a boolean parameter on sub-index 4 of V_TeachStatus.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class TeachFlagSp2Parameter : BooleanParameterDecoratorBase, ITeachFlagSp2Parameter
    {
        public TeachFlagSp2Parameter(BooleanParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Of the four teach flags, this one alone uses sub-index 4; no title is set here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<TeachFlagSp2Parameter>
            {
                Id = "V_TeachStatus",
                SubIndex = 4
            };
        }
    }
}
