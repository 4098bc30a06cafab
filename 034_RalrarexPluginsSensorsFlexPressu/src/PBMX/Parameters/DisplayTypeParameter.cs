/*
 * Describes the display type as a long parameter registered under the variable id and title
 * "Display type". Its builder restricts the value to the States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class DisplayTypeParameter : LongParameterDecoratorBase
{
    public DisplayTypeParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DisplayTypeParameter>()
            .WithVariableId("Display type")
            .WithTitle("Display type")
            .WithStates<States>();
    }

    /// <summary>
    /// Values 0 and 1 are both defined and "Others" uses 255, so State2 holds 255 rather than 2.
    /// </summary>
    public enum States
    {
        [Description("Without")]
        State0 = 0,
        [Description("Without")]
        State1 = 1,
        [Description("Others")]
        State2 = 255
    }
}
