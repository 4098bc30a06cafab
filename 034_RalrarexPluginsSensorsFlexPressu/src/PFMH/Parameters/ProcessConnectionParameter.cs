/*
 * Declares the long parameter for the process connection position, limited to the named States.
 * Only 5 (Bottom) and 6 (Rear) are defined, so any other stored number has no named state here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class ProcessConnectionParameter : LongParameterDecoratorBase
{
    public ProcessConnectionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<ProcessConnectionParameter>()
            .WithVariableId("Process connection")
            .WithTitle("Process connection position")
            .WithStates<States>()
        ;

    /// <summary>
    /// The values start at 5, not 0, and the switch-free mapping depends only on these explicit
    /// numbers.
    /// </summary>
    public enum States
    {
        [Description("Bottom")]
        Bottom = 5,
        [Description("Rear")]
        Rear = 6

    }
}
