/*
 * Describes ATEX conformity as a long parameter that can only take one of a fixed set of states.
 * Its builder sets the variable id and title "ATEX conformity" and passes the States enum to
 * WithStates.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class AtexParameter : LongParameterDecoratorBase
{
    public AtexParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AtexParameter>()
            .WithVariableId("ATEX conformity")
            .WithTitle("ATEX conformity")
            .WithStates<States>();
    }

    /// <summary>
    /// There are three states: 0 for without, 1 for conformity according to the label, and 255 for
    /// others, so State2 holds 255 rather than 2.
    /// </summary>
    public enum States
    {
        [Description("Without")]
        State0 = 0,
        [Description("ATEX according label")]
        State1 = 1,
        [Description("Others")]
        State2 = 255
    }
}
