using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;


/// <summary>
/// The output of an LxFS in trigger mode: bit 0 clear while it is active. The tree names no variable of it: a model that attaches it with none binds none.
/// </summary>
public class CalculatedOutputParameter : LongParameterDecoratorBase
{
    public CalculatedOutputParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<CalculatedOutputParameter>()
            .WithTitle("Output");
}
