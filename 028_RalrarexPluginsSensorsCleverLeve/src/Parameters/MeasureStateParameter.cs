using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;


/// <summary>
/// The measuring state of an LxFS: bit 0 set while it detects. The tree names no variable of it: a model that attaches it with none binds none.
/// </summary>
public class MeasureStateParameter : LongParameterDecoratorBase
{
    public MeasureStateParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<MeasureStateParameter>()
            .WithTitle("Measure state");
}
