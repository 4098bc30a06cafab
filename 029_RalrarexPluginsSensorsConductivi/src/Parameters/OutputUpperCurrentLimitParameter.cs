/*
 * Exposes the upper output current limit as a typed wrapper around a long parameter, with a
 * builder that locates, scales and labels it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Its builder matches the temperature upper-limit builder in sub-index, unit, factor and title.
/// Only the variable id differs, V_Current_Limit instead of V_Temp_Current_Limit, so that id alone
/// tells the two apart.
/// </summary>
public class OutputUpperCurrentLimitParameter : LongParameterDecoratorBase, IOutputUpperCurrentLimitParameter
{
    public OutputUpperCurrentLimitParameter(LongParameter parameter) : base(parameter) { }

    /// <summary>
    /// Factor 0.001 with the milliampere unit, so a raw 20000 is shown as 20.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<OutputUpperCurrentLimitParameter>()
            .WithVariableId("V_Current_Limit")
            .WithSubIndex(2)
            .WithUnit(Unit.Milliampere)
            .WithFactor(0.001)
            .WithTitle("Upper current limit");
}
