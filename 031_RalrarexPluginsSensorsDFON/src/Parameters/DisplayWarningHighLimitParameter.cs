/*
 * Wraps a long parameter for the "WarningHighLimit" variable and adds no behaviour of its own.
 * `GetBuilder` configures the builder that creates it and gives it the title "High limit".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IDisplayWarningHighLimitParameter : ILongParameter
{
}

public class DisplayWarningHighLimitParameter : LongParameterDecoratorBase, IDisplayWarningHighLimitParameter
{
    public DisplayWarningHighLimitParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only a variable id and a title are set here; unlike the unit and input parameters, no
        // sub-index, unit or states are given.
        const string id = "WarningHighLimit";
        return new LongParameterBuilder<DisplayWarningHighLimitParameter>()
            .WithVariableId(id)
            .WithTitle("High limit");
    }
}
