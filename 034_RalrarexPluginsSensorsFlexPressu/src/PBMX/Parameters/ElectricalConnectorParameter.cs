/*
 * Describes the electrical connector or cable fitted to the device as a long parameter that can
 * only take one of a fixed set of states. Its builder sets the variable id and title "Electrical
 * connector" and passes the States enum to WithStates. The constructor only hands the wrapped
 * LongParameter to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class ElectricalConnectorParameter : LongParameterDecoratorBase
{
    public ElectricalConnectorParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ElectricalConnectorParameter>()
            .WithVariableId("Electrical connector")
            .WithTitle("Electrical connector")
            .WithStates<States>();
    }

    /// <summary>
    /// Values 0 to 34 are consecutive and "Others" is 255, so the member name State35 does not
    /// equal its value. A new entry needs an unused value, and each Description is the text paired
    /// with its value.
    /// </summary>
    public enum States
    {
        /// <summary>
        /// Values 0 to 3, 27, 28 and 32 to 34 are plug connector variants.
        /// </summary>
        [Description("M12, 4 pins")]
        State0 = 0,
        [Description("M12, 5 pins")]
        State1 = 1,
        [Description("Mini DIN, 4 pins")]
        State2 = 2,
        [Description("DIN 43650, 4 pins")]
        State3 = 3,
        /// <summary>
        /// Values 4 to 7 are cable variants that carry no value from the material-by-length series
        /// below.
        /// </summary>
        [Description("Shielded cable ( 1,5m)")]
        State4 = 4,
        [Description("Shielded cable ( 1,5m)")]
        State5 = 5,
        [Description("Cable PUR with capillary tube")]
        State6 = 6,
        [Description("Cable PTFE with capillary tube")]
        State7 = 7,
        /// <summary>
        /// Values 8 to 19 come in groups of four per sheath material, PE, then PUR, then ETFE, each
        /// as 5, 10, 20 and xxx meter.
        /// </summary>
        [Description("PE 5 meter")]
        State8 = 8,
        [Description("PE 10 meter")]
        State9 = 9,
        [Description("PE 20  meter")]
        State10 = 10,
        [Description("PE xxx meter")]
        State11 = 11,
        [Description("PUR 5 meter")]
        State12 = 12,
        [Description("PUR 10 meter")]
        State13 = 13,
        [Description("PUR 20  meter")]
        State14 = 14,
        [Description("PUR xxx meter")]
        State15 = 15,
        [Description("ETFE 5 meter")]
        State16 = 16,
        [Description("ETFE 10 meter")]
        State17 = 17,
        [Description("ETFE 20  meter")]
        State18 = 18,
        [Description("ETFE xxx meter")]
        State19 = 19,
        /// <summary>
        /// Value 20 is a field housing. Values 21 to 26 add 15 and 30 meter lengths and values 29
        /// to 31 add 25 meter lengths for the same three materials.
        /// </summary>
        [Description("Field Housing cable gland stainless steel, IP 67")]
        State20 = 20,
        [Description("PE 15 meter")]
        State21 = 21,
        [Description("PE 30 meter")]
        State22 = 22,
        [Description("PUR 15 meter")]
        State23 = 23,
        [Description("PUR 30 meter")]
        State24 = 24,
        [Description("ETFE 15 meter")]
        State25 = 25,
        [Description("ETFE 30 meter")]
        State26 = 26,
        [Description("M12, 4 pins (high temperature)")]
        State27 = 27,
        [Description("Fischer plug, 4 pins")]
        State28 = 28,
        [Description("PE 25  meter")]
        State29 = 29,
        [Description("PUR 25  meter")]
        State30 = 30,
        [Description("ETFE 25  meter")]
        State31 = 31,
        [Description("GISMA (B.-ROW 35)")]
        State32 = 32,
        [Description("GISMA series 10")]
        State33 = 33,
        [Description("MIL-C-26482 (10-6P)")]
        State34 = 34,
        [Description("Others")]
        State35 = 255
    }
}
