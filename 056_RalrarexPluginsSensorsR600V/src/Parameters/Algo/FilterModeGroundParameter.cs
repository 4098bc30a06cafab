/*
 * Wraps the algorithm's long-valued ground filter mode and builds it with its own variable id, the
 * title "Ground" and a States enum whose members match the canopy filter's one for one.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;

public class FilterModeGroundParameter : LongParameterDecoratorBase
{
    public FilterModeGroundParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<FilterModeGroundParameter>()
            .WithVariableId("ALGO Filter Mode Ground")
            .WithTitle("Ground")
            .WithStates<States>();
    }

    /// <summary>
    /// Implicit values run from Latest 0 to SecondLowest 6, so SecondHighest is 5. Adding a member
    /// anywhere but the end renumbers every member after it.
    /// </summary>
    public enum States
    {
        Latest,
        Max,
        Min,
        Average,
        Median,

        [Description("2nd highest")]
        SecondHighest,

        [Description("2nd lowest")]
        SecondLowest
    }
}
