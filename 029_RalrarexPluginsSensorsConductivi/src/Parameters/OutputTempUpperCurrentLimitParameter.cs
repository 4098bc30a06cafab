/*
 * Exposes the upper limit of the temperature output current as a typed wrapper around a long
 * parameter, with a builder that locates, scales and labels it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Sub-index 2 here and sub-index 1 in the lower-limit class are the only difference in location,
/// so changing either index changes which value is read.
/// </summary>
public class OutputTempUpperCurrentLimitParameter : LongParameterDecoratorBase, IOutputTempUpperCurrentLimitParameter
{
    public OutputTempUpperCurrentLimitParameter(LongParameter parameter) : base(parameter) { }

    /// <summary>
    /// Factor 0.001 with the milliampere unit: a raw 20000 is shown as 20.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<OutputTempUpperCurrentLimitParameter>()
            .WithVariableId("V_Temp_Current_Limit")
            .WithSubIndex(2)
            .WithUnit(Unit.Milliampere)
            .WithFactor(0.001)
            .WithTitle("Upper current limit");
}
