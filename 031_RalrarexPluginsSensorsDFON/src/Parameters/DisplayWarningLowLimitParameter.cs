/*
 * Wraps a long parameter for the "WarningLowLimit" variable and adds no behaviour of its own.
 * `GetBuilder` configures the builder that creates it and gives it the title "Low limit".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IDisplayWarningLowLimitParameter : ILongParameter
{
}

public class DisplayWarningLowLimitParameter : LongParameterDecoratorBase, IDisplayWarningLowLimitParameter
{
    public DisplayWarningLowLimitParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Like the high limit, this sets only an id and a title, with no sub-index, unit or
        // states.
        const string id = "WarningLowLimit";
        return new LongParameterBuilder<DisplayWarningLowLimitParameter>()
            .WithVariableId(id)
            .WithTitle("Low limit");
    }
}
