/*
 * Declares teach point 2 as a long parameter on sub-index 2 of V_TeachPoints_SP1, with an update
 * interval of 1000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class Sp1Tp2Parameter : LongParameterDecoratorBase, ISp1Tp2Parameter
    {
        public Sp1Tp2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sp1Tp1Parameter binds sub-index 1 of the same variable with a 2000 ms interval, so this
        /// point is given the shorter interval of the two.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Sp1Tp2Parameter>()
                .WithVariableId("V_TeachPoints_SP1")
                .WithSubIndex(2)
                .WithTitle("Teach point 2")
                .WithUpdateIntervalMs(1000);
        }
    }
}
