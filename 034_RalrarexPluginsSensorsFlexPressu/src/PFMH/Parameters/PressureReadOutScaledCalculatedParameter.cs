/*
 * Defines the scaled measured-pressure readout as a calculated float parameter built on the shared
 * scaling base, with a static builder that supplies its display title and number format.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// Passes false for the base flag, whereas PScaleFloatParameter passes true.
/// </summary>
public class PressureReadOutScaledCalculatedParameter(CalculatedFloatParameter parameter) : PScaleFloatParameterBase(parameter, false)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each call starts a fresh builder, so configuration applied by one caller does not carry
        // over to another.
        return new CalculatedFloatParameterBuilder<PressureReadOutScaledCalculatedParameter>()
            .WithTitle("Measured pressure scaled")
            .WithNumberFormat(NumberFormat.DynamicDecimal);
    }
}
