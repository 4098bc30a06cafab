using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter;

/// <summary>
/// The notch filter of a resistance thermometer channel. Its settings are the device's: a model
/// gives them as states.
/// </summary>
public class NotchFilterParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), INotchFilterParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<NotchFilterParameter>
        {
            Id = "V_ParamNotchFilter", Title = "Notch filter"
        };
    }
}
