using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Device model key of <see cref="GreenLedFunctionParameter"/>.
/// </summary>
public interface IGreenLedFunctionParameter : ILongParameter
{
}

/// <summary>
/// The green LED's function selector, with the states of the LED function base. The tree names no
/// variable of it: a model that attaches it with none binds none.
/// </summary>
public class GreenLedFunctionParameter : LedFunctionParameterBase, IGreenLedFunctionParameter
{
    public GreenLedFunctionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<GreenLedFunctionParameter>()
            .WithTitle("Green LED")
            .WithStates<States>();
}
