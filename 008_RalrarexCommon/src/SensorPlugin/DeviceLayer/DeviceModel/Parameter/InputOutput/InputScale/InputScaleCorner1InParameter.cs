/*
 * Wraps a long device parameter as the corner 1 input, read from sub-index 2 of V_PV_2PointScaler.
 * Sub-indices 1 to 5 of that variable are split across InputScaleEnableParameter and the four
 * corner classes, so changing a sub-index here means checking the others.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale
{
    public class InputScaleCorner1InParameter : LongParameterDecoratorBase, IInputScaleCorner1InParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<InputScaleCorner1InParameter>()
                .WithVariableId("V_PV_2PointScaler")
                .WithSubIndex(2)
                .WithTitle("Corner 1 in");
        }

        public InputScaleCorner1InParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
