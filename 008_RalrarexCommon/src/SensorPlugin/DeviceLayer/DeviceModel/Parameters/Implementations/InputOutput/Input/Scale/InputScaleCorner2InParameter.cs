/*
 * Models the input value of the two-point scaler's second corner as a long-valued device parameter
 * wrapping a LongParameter. Its builder targets sub-index 4 of the shared scaler variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Scale;

public class InputScaleCorner2InParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IInputScaleCorner2InParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 4 follows the first corner's in and out entries at 2 and 3. The shared
        // variable id means only this index tells it apart from them.
        return new LongParameterBuilder<InputScaleCorner2InParameter>()
            .WithVariableId("V_PV_2PointScaler")
            .WithSubIndex(4)
            .WithTitle("Corner 2 in");
    }
}
