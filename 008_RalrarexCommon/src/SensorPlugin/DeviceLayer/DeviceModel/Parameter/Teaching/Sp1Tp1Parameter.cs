/*
 * Declares teach point 1 as a long parameter on sub-index 1 of V_TeachPoints_SP1, with an update
 * interval of 2000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class Sp1Tp1Parameter : LongParameterDecoratorBase, ISp1Tp1Parameter
    {
        public Sp1Tp1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sp1Tp2Parameter binds sub-index 2 of the same variable with a 1000 ms interval, so the
        /// two teach points differ only in sub-index, title and interval.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Sp1Tp1Parameter>()
                .WithVariableId("V_TeachPoints_SP1")
                .WithSubIndex(1)
                .WithTitle("Teach point 1")
                .WithUpdateIntervalMs(2000);
        }
    }
}
