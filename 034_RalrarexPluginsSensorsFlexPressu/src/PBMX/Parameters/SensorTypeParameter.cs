using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// The sensor type as the device names it; the start of the type code.
/// </summary>
public class SensorTypeParameter : StringParameterDecoratorBase
{
    public SensorTypeParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new StringParameterBuilder<SensorTypeParameter>()
        .WithVariableId("Sensor type")
        .WithTitle("Sensor type");
}
