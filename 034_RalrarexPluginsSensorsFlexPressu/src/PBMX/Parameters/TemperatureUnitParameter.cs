using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Device temperature unit (Celsius or Fahrenheit): PFMH's, under PBMX's variable id, so the
/// temperature range that PBMX takes from PFMH finds it as its source.
/// </summary>
public class TemperatureUnitParameter : PFMH.Parameters.TemperatureUnitParameter
{
    public TemperatureUnitParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<TemperatureUnitParameter>()
        .WithVariableId("Temperature unit")
        .WithTitle("Temperature unit")
        .WithStates<States>();
}
