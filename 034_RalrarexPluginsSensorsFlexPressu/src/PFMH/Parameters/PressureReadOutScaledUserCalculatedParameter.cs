/*
 * Defines the user-scaled measured-pressure readout as a calculated float parameter on the shared
 * scaling base, with a static builder for its title and number format.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// Passes false for the base flag, the same as the non-user scaled readout.
/// </summary>
public class PressureReadOutScaledUserCalculatedParameter(CalculatedFloatParameter parameter) : PScaleFloatParameterBase(parameter, false)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Differs from the non-user scaled builder only in its title; both use dynamic decimal
        // formatting and a fresh builder per call.
        return new CalculatedFloatParameterBuilder<PressureReadOutScaledUserCalculatedParameter>()
            .WithTitle("Measured pressure user scaled")
            .WithNumberFormat(NumberFormat.DynamicDecimal);
    }
}
