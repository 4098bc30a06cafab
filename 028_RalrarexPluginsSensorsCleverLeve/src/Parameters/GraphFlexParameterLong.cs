using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// The three-point graph of a Flex model, read as <see cref="GraphParameterLong"/> reads it; the
/// model names its variable.
/// </summary>
public class GraphFlexParameterLong : GraphParameterLong
{
    public GraphFlexParameterLong(ArrayParameter<long?> parameter) : base(parameter)
    {
    }

    public static new IDeviceParameterBuilder GetBuilder()
    {
        return new ArrayParameterBuilder<GraphFlexParameterLong, long?>();
    }
}
