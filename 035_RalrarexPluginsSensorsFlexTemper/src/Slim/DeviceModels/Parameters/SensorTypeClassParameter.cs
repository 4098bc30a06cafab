/*
 * Declares a long device parameter bound to the device variable "ProgFlag_1". It is shown in
 * hexadecimal and limited to a fixed set of named states, and each state's Description text is the
 * label for one sensor wiring variant.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class SensorTypeClassParameter : LongParameterDecoratorBase
{
    public SensorTypeClassParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The builder ties the decorator to its device variable, and WithStates takes the enum so each
    /// numeric state is shown with its Description label.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<SensorTypeClassParameter>()
            .WithVariableId("ProgFlag_1")
            .WithTitle("Sensor type class")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.HexaDecimal)
            .WithStates<SensorTypeClassParameter.States>();

    /// <summary>
    /// Member values are device codes and do not follow the order of the labels, so renumbering a
    /// member changes which device value maps to it.
    /// </summary>
    public enum States
    {
        [Description("RTD 2-wire")]
        Rtd2Wire = 3,

        [Description("RTD 3-wire")]
        Rtd3Wire = 2,

        [Description("RTD 4-wire")]
        Rtd4Wire = 18,

        [Description("Ohm 2-wire")]
        Ohm2Wire = 35,

        [Description("Ohm 3-wire")]
        Ohm3Wire = 98,

        [Description("Ohm 4-wire")]
        Ohm4Wire = 50,

        [Description("Potmeter 2-wire")]
        Potmeter2Wire = 163,

        [Description("Potmeter 3-wire")]
        Potmeter3Wire = 162,

        [Description("Potmeter 4-wire")]
        Potmeter4Wire = 187
    }
}
