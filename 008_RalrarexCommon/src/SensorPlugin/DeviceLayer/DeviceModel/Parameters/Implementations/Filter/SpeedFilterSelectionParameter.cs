using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;

/// <summary>
/// The speed filter an encoder applies (plugin 033's models past 40001). Its settings are the
/// device's: they come as states from its device description.
/// </summary>
public class SpeedFilterSelectionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISpeedFilterSelectionParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SpeedFilterSelectionParameter>
        {
            Id = "V_SpeedFilter", Title = "Speed filter"
        };
    }
}
