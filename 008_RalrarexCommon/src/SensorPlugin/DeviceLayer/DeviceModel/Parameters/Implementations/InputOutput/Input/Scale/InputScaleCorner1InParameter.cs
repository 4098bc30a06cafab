/*
 * Models the input value of the two-point scaler's first corner as a long-valued device parameter
 * around a LongParameter. Its builder selects sub-index 2 of the scaler variable that the other
 * corner parameters share.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale;

public class InputScaleCorner1InParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IInputScaleCorner1InParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // All four corner parameters use the same variable id and differ only in sub-index (2 to
        // 5) and title, so the sub-index alone picks the entry.
        return new LongParameterBuilder<InputScaleCorner1InParameter>()
            .WithVariableId("V_PV_2PointScaler")
            .WithSubIndex(2)
            .WithTitle("Corner 1 in");
    }
}
