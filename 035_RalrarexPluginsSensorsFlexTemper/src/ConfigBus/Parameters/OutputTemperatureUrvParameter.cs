/*
 * Declares the temperature the output maps to 20 mA, the upper range value, and its builder,
 * registered as OutputValUrv. Display mapping and the UI range come from
 * RdtTemperatureParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class OutputTemperatureUrvParameter : RdtTemperatureParameterBase, IOutputTemperatureUrvParameter
{
    public OutputTemperatureUrvParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// These sensor-side limits of 4000 to 20000, the same as for LRV, are separate from the 4 to
    /// 20 UI limiter set in the base constructor. No unit or factor is given here.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<OutputTemperatureUrvParameter>()
            .WithVariableId("OutputValUrv")
            .WithTitle("Temperature at 20 mA (URV)")
            .WithMaxLimit(20000)
            .WithMinLimit(4000);
}
