using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// Cell temperature as the device sends it, in hundredths of a degree Celsius (the variable of the
/// temperature signal).
/// </summary>
public class TemperatureReadOutParameter : LongParameterDecoratorBase
{
    public TemperatureReadOutParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<TemperatureReadOutParameter>()
        .WithVariableId("Temperature_ReadOut")
        .WithTitle("Temperature");
}
