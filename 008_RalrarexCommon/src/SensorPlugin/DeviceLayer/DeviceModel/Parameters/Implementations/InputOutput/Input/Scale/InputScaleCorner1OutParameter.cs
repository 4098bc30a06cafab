/*
 * Models the output value of the two-point scaler's first corner as a long-valued device parameter
 * wrapping a LongParameter. Its builder targets sub-index 3 of the shared scaler variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale;

public class InputScaleCorner1OutParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IInputScaleCorner1OutParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Pairs with Corner 1 in at sub-index 2. No unit, factor or number format is set, unlike
        // the damping parameter.
        return new LongParameterBuilder<InputScaleCorner1OutParameter>()
            .WithVariableId("V_PV_2PointScaler")
            .WithSubIndex(3)
            .WithTitle("Corner 1 out");
    }
}
