using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;


/// <summary>
/// The detection state of an LxFS. The tree names no variable of it: a model that attaches it with none binds none.
/// </summary>
public class MeasureDetectStateParameter : LongParameterDecoratorBase
{
    public MeasureDetectStateParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<MeasureDetectStateParameter>()
            .WithTitle("Detect state");
}
