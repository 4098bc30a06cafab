/*
 * Wraps a long device parameter as the corner 2 input, read from sub-index 4 of V_PV_2PointScaler.
 * Sub-indices 1 to 5 of that variable are split across InputScaleEnableParameter and the four
 * corner classes, so changing a sub-index here means checking the others.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale
{
    public class InputScaleCorner2InParameter : LongParameterDecoratorBase, IInputScaleCorner2InParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<InputScaleCorner2InParameter>()
                .WithVariableId("V_PV_2PointScaler")
                .WithSubIndex(4)
                .WithTitle("Corner 2 in");
        }

        public InputScaleCorner2InParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
