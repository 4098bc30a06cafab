/*
 * Models the output value of the two-point scaler's second corner as a long-valued device
 * parameter wrapping a LongParameter. Its builder targets sub-index 5, the last corner entry of
 * the shared scaler variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale;

public class InputScaleCorner2OutParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IInputScaleCorner2OutParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Pairs with Corner 2 in at sub-index 4. Like the other corners, it sets only variable id,
        // sub-index and title, with no unit or scaling factor.
        return new LongParameterBuilder<InputScaleCorner2OutParameter>()
            .WithVariableId("V_PV_2PointScaler")
            .WithSubIndex(5)
            .WithTitle("Corner 2 out");
    }
}
