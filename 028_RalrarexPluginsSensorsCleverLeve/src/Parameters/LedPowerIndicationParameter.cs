using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// How the LEDs indicate power. The tree names no variable of it: a model that attaches it with none binds none.
/// </summary>
public class LedPowerIndicationParameter : LongParameterDecoratorBase, ILedPowerIndicationParameter
{
    public LedPowerIndicationParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<LedPowerIndicationParameter>()
            .WithTitle("Power indication");
}
