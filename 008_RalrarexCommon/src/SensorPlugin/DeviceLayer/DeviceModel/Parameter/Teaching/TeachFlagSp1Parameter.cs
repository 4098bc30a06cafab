/*
 * Declares the SP1 teach flag as a boolean parameter whose builder points at sub-index 2 of
 * V_TeachStatus.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class TeachFlagSp1Parameter : BooleanParameterDecoratorBase, ITeachFlagSp1Parameter
    {
        public TeachFlagSp1Parameter(BooleanParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Filled by an object initializer instead of fluent With calls; no title is set here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<TeachFlagSp1Parameter>
            {
                Id = "V_TeachStatus",
                SubIndex = 2
            };
        }
    }
}
