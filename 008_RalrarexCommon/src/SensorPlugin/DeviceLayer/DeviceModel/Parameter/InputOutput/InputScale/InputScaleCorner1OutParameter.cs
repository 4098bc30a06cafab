/*
 * Wraps a long device parameter as the corner 1 output, read from sub-index 3 of
 * V_PV_2PointScaler. Sub-indices 1 to 5 of that variable are split across
 * InputScaleEnableParameter and the four corner classes, so changing a sub-index here means
 * checking the others.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale
{
    public class InputScaleCorner1OutParameter : LongParameterDecoratorBase, IInputScaleCorner1OutParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<InputScaleCorner1OutParameter>()
                .WithVariableId("V_PV_2PointScaler")
                .WithSubIndex(3)
                .WithTitle("Corner 1 out");
        }

        public InputScaleCorner1OutParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
