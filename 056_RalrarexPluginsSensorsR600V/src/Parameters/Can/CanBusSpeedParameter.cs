/*
 * Wraps the long-valued CAN bus speed setting and builds it with a fixed variable id, the title
 * "Bus speed" and the States enum as its choices.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Can;

public class CanBusSpeedParameter : LongParameterDecoratorBase
{
    public CanBusSpeedParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<CanBusSpeedParameter>()
            .WithVariableId("CAN Bus Speed Mode")
            .WithTitle("Bus speed")
            .WithStates<States>();
    }

    /// <summary>
    /// The stored number is an index, not a rate: 1 maps to Kbit500, shown as "500 kbit/s", and 2
    /// maps to Mbit1.
    /// </summary>
    public enum States
    {
        [Description("250 kbit/s")] Kbit250 = 0,

        [Description("500 kbit/s")] Kbit500 = 1,

        [Description("1 Mbit/s")] Mbit1 = 2
    }
}
