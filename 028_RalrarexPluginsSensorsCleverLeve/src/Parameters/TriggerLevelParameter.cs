/*
 * Defines the trigger level parameter: a long device value that carries the ITriggerLevelParameter
 * interface and a builder for its metadata.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class TriggerLevelParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ITriggerLevelParameter
{
    /// <summary>
    /// Same builder shape as TriggerHysteresisParameter: percentage unit and factor 0.1, with the
    /// variable id and the title both "Trigger level".
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<TriggerLevelParameter>().WithVariableId("Trigger level")
        .WithTitle("Trigger level")
        .WithUnit(Unit.Percentage)
        .WithFactor(0.1);
}
