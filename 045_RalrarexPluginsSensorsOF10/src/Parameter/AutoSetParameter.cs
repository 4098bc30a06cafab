/*
 * Declares the OF10 autoset parameter: an empty key interface and a decorator over a LongParameter
 * whose static builder sets the device variable, sub-index 0, a percentage unit and the title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the autoset value parameter.
/// </summary>
public interface IAutoSetParameter : ILongParameter
{
}

public class AutoSetParameter : LongParameterDecoratorBase, IAutoSetParameter
{
    /// <summary>
    /// Passes the wrapped parameter to the base class and adds no behaviour of its own.
    /// </summary>
    public AutoSetParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AutoSetParameter>()
             .WithVariableId("V_AUTOSETPct")
             .WithSubIndex(0)
             .WithUnit(Unit.Percentage)
             .WithTitle("Autoset");
    }
}
