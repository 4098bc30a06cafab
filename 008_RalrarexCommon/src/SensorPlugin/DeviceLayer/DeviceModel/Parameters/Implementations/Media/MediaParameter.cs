using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Media;

/// <summary>
/// The medium of the PF20x with media selection. The tree names neither its variable nor its
/// states: the variable takes a name in the form of the Conductivity's media settings
/// ("V_Media_Setting_Rng1").
/// </summary>
public class MediaParameter : LongParameterDecoratorBase, IMediaParameter
{
    public MediaParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<MediaParameter>().WithVariableId("V_Media_Setting").WithTitle("Media");
    }
}
