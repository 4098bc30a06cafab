/*
 * Describes CPU temperature as a float parameter that wraps a FloatParameter. GetBuilder supplies
 * its id, sub-index 1, title, Celsius unit and a 2000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class CpuTemperatureParameter : FloatParameterDecoratorBase, ICpuTemperatureParameter
{
    public CpuTemperatureParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The new modifier hides the inherited static GetBuilder, so a call made through this type
    /// returns this configuration.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<CpuTemperatureParameter>
        {
            Id = "V_CpuTemperature",
            SubIndex = 1,
            Title = "CPU temperature",
            UpdateIntervalMs = 2000,
            Unit = Utils.Unit.Celsius
        };
    }
}
