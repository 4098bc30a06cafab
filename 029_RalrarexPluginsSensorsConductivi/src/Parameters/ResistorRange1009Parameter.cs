/*
 * Wraps sub-index 11 of the long-valued device variable V_Adjustment_parameter as a resistor range
 * with five named states. The static GetBuilder says where the value lives and how raw values map
 * to States, and the constructor hands the resulting LongParameter to the decorator base.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class ResistorRange1009Parameter : LongParameterDecoratorBase, IResistorRangeParameter
    {
        public ResistorRange1009Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Each WithState pairs a raw device value with an enum member, from 0 to None up to 4 to
        /// Four. ResistorRangeParameter uses the same variable and sub-index but has only three of
        /// these states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<ResistorRange1009Parameter>()
            .WithVariableId("V_Adjustment_parameter")
            .WithSubIndex(11)
            .WithTitle("Resistor range")
            .WithState(0, States.None)
            .WithState(1, States.One)
            .WithState(2, States.Two)
            .WithState(3, States.Three)
            .WithState(4, States.Four);


        public enum States
        {
            [Description("0")] None,
            [Description("1")] One,
            [Description("2")] Two,
            [Description("3")] Three,
            [Description("4")] Four
        }
    }
}
