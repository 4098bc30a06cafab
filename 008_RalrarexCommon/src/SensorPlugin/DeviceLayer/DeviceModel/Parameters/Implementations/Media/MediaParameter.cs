using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Media;

/// <summary>
/// The medium of the PF20x with media selection. The tree names neither its variable nor its
/// states: the builder gives only the title, so a model that attaches it binds no variable.
/// </summary>
public class MediaParameter : LongParameterDecoratorBase, IMediaParameter
{
    public MediaParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<MediaParameter>().WithTitle("Media");
    }
}
