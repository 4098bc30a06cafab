/*
 * Defines the raw trigger hysteresis parameter, a long percentage value that
 * TriggerHysteresisScaledParameter names as its source.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class TriggerHysteresisParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ITriggerHysteresisParameter
{
    /// <summary>
    /// Built with the percentage unit and a factor of 0.1, the same as TriggerLevelParameter; the
    /// variable id and the title differ only in letter case.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<TriggerHysteresisParameter>().WithVariableId("Trigger Hysteresis")
        .WithTitle("Trigger hysteresis")
        .WithUnit(Unit.Percentage)
        .WithFactor(0.1);
}
