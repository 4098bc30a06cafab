/*
 * Wraps a long device parameter as the dropout time, which is read from sub-index 2 of
 * V_PV_DisruptionFilter. GetBuilder supplies that address and the title, and the constructor only
 * passes the given LongParameter to the base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time
{
    public class DropoutTimeParameter : LongParameterDecoratorBase, IDropoutTimeParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<DropoutTimeParameter>
            {
                Id = "V_PV_DisruptionFilter",
                SubIndex = 2,
                Title = "Dropout time"
            };
        }

        public DropoutTimeParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
