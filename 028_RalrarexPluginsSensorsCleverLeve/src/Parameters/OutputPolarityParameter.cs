using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;


/// <summary>
/// The output polarity of an LxFS; the model maps its raw values to these states. The tree names no variable of it: a model that attaches it with none binds none.
/// </summary>
public class OutputPolarityParameter : LongParameterDecoratorBase
{
    public OutputPolarityParameter(LongParameter parameter) : base(parameter)
    {
    }

    public enum States
    {
        Auto,
        NormallyOpen,
        NormallyClosed
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputPolarityParameter>()
            .WithTitle("Output polarity");
}
