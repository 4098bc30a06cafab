#nullable enable

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Contains parameter builder extensions for conductivity related parameters.
/// </summary>
public static class ConductivityParameterBuilderExtensions
{
    /// <summary>
    /// Adds medium range settings to a FloatParameterBuilder.
    /// </summary>
    /// <param name="parameterBuilder">The parameter builder.</param>
    /// <returns>An IDeviceParameterBuilder.</returns>
    public static IDeviceParameterBuilder WithMediumRangeSettings(
        this IDeviceParameterBuilder parameterBuilder)
        => parameterBuilder
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithMinLimit(0)
            .WithMaxLimit(2000)
            .WithNumberFormat(NumberFormat.FiveDecimal);

    /// <summary>
    /// Adds AFI damping time settings to a FloatParameterBuilder.
    /// </summary>
    /// <param name="parameterBuilder">The parameter builder.</param>
    /// <returns>An IDeviceParameterBuilder.</returns>
    public static IDeviceParameterBuilder WithAfiDampingTimeSettings(
        this IDeviceParameterBuilder parameterBuilder)
        => parameterBuilder
            .WithUnit(Unit.Second)
            .WithFactor(0.001)
            .WithMinLimit(0)
            .WithMaxLimit(60)
            .WithNumberFormat(NumberFormat.FourDecimal);

    /// <summary>
    /// Adds PAC damping time settings to a FloatParameterBuilder.
    /// </summary>
    /// <param name="parameterBuilder">The parameter builder.</param>
    /// <returns>An IDeviceParameterBuilder.</returns>
    public static IDeviceParameterBuilder WithPacDampingTimeSettings(
        this IDeviceParameterBuilder parameterBuilder)
        => parameterBuilder
            .WithUnit(Unit.Second)
            .WithFactor(0.001)
            .WithMinLimit(0)
            .WithMaxLimit(30)
            .WithNumberFormat(NumberFormat.FourDecimal);
}
