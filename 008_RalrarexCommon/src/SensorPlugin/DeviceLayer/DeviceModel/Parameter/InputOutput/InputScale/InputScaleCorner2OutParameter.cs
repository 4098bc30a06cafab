/*
 * Wraps a long device parameter as the corner 2 output, read from sub-index 5 of
 * V_PV_2PointScaler. Sub-indices 1 to 5 of that variable are split across
 * InputScaleEnableParameter and the four corner classes, so changing a sub-index here means
 * checking the others.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale
{
    public class InputScaleCorner2OutParameter : LongParameterDecoratorBase, IInputScaleCorner2OutParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<InputScaleCorner2OutParameter>()
                .WithVariableId("V_PV_2PointScaler")
                .WithSubIndex(5)
                .WithTitle("Corner 2 out");
        }

        public InputScaleCorner2OutParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
