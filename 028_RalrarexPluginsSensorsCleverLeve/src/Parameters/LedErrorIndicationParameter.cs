using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Device model key of <see cref="LedErrorIndicationParameter"/>.
/// </summary>
public interface ILedErrorIndicationParameter : IBooleanParameter
{
}

/// <summary>
/// Whether the LEDs indicate an error (the LED group's toggle switch). The tree names no variable
/// of it: a model that attaches it with none binds none.
/// </summary>
public class LedErrorIndicationParameter : BooleanParameterDecoratorBase, ILedErrorIndicationParameter
{
    public LedErrorIndicationParameter(BooleanParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new BoolParameterBuilder<LedErrorIndicationParameter> { Title = "Error indication" };
}
