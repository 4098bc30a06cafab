/*
 * Declares the temperature the output maps to 4 mA, the lower range value, and its builder,
 * registered as OutputValLrv. Display mapping and the UI range come from
 * RdtTemperatureParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class OutputTemperatureLrvParameter : RdtTemperatureParameterBase, IOutputTemperatureLrvParameter
{
    public OutputTemperatureLrvParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// These sensor-side limits of 4000 to 20000 are separate from the 4 to 20 UI limiter set in
    /// the base constructor. No unit or factor is given here.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<OutputTemperatureLrvParameter>()
            .WithVariableId("OutputValLrv")
            .WithTitle("Temperature at 4 mA (LRV)")
            .WithMaxLimit(20000)
            .WithMinLimit(4000);
}
