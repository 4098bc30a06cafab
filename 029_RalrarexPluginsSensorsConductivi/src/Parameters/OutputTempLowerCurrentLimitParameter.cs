/*
 * Exposes the lower limit of the temperature output current as a typed wrapper around a long
 * parameter. Its builder and the upper-limit builder read the same variable, V_Temp_Current_Limit,
 * and are told apart only by sub-index, 1 here and 2 there.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputTempLowerCurrentLimitParameter : LongParameterDecoratorBase, IOutputTempLowerCurrentLimitParameter
{
    /// <summary>
    /// Hands the wrapped long parameter to the decorator base unchanged.
    /// </summary>
    public OutputTempLowerCurrentLimitParameter(LongParameter parameter) : base(parameter) { }

    /// <summary>
    /// Factor 0.001 with the milliampere unit: a raw 4000 is shown as 4, so keep unit and factor
    /// changed together.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<OutputTempLowerCurrentLimitParameter>()
            .WithVariableId("V_Temp_Current_Limit")
            .WithSubIndex(1)
            .WithUnit(Unit.Milliampere)
            .WithFactor(0.001)
            .WithTitle("Lower current limit");
}
