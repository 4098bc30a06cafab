/*
 * Wraps the algorithm's long-valued canopy filter mode and builds it with a fixed variable id, the
 * title "Canopy" and the States enum as its choices.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;

public class FilterModeCanopyParameter : LongParameterDecoratorBase
{
    public FilterModeCanopyParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<FilterModeCanopyParameter>()
            .WithVariableId("ALGO Filter Mode Canopy")
            .WithTitle("Canopy")
            .WithStates<States>();
    }

    /// <summary>
    /// Values are implicit, Latest 0 through SecondLowest 6, with Median at 4, so inserting or
    /// reordering members changes which number each name maps to. Only the last two members carry a
    /// Description.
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
