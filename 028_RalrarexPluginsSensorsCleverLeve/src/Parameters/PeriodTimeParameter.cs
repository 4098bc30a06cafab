/*
 * Wraps a long device parameter for the period time and supplies a builder describing it as an
 * integer in seconds, with a factor of 0.1 and the variable id PeriodTime.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class PeriodTimeParameter : LongParameterDecoratorBase, IPeriodTimeParameter
{
    /// <summary>
    /// Instance behaviour is left to the decorator base, which receives the wrapped parameter as
    /// given.
    /// </summary>
    public PeriodTimeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PeriodTimeParameter>()
            .WithTitle("Period time")
            .WithVariableId("PeriodTime")
            .WithUnit(Unit.Second)
            .WithNumberFormat(NumberFormat.Integer)
            .WithFactor(0.1f);
    }
}
