/*
 * Exposes the device variable "V_Fixed_IOut_uA" at subindex 2 as a long parameter limited to named
 * states. The class decorates a LongParameter, and its static builder pairs each raw device value
 * with a States member. Raw values are in microamperes, and each member's Description holds the
 * milliampere label. For example, raw 3500 pairs with MicroAmpere3500, which is labelled "3.5 mA".
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <inheritdoc />
    public class OutputFixedValueParameter : LongParameterDecoratorBase, IOutputFixedValueParameter
    {
        /// <inheritdoc />
        public OutputFixedValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets state
        /// </summary>
        public enum States
        {
            /// <summary>
            /// The enum's numeric values are ordinals 0 to 13, not device values. GetBuilder
            /// supplies the raw value for each member, so Disable's 0 and MicroAmpere3500's 1 stand
            /// for raw 0 and raw 3500.
            /// </summary>
            [Description("Disable")]
            Disable = 0,

            [Description("3.5 mA")]
            MicroAmpere3500 = 1,

            [Description("4.0 mA")]
            MicroAmpere4000 = 2,

            [Description("6.0 mA")]
            MicroAmpere6000 = 3,

            [Description("8.0 mA")]
            MicroAmpere8000 = 4,

            [Description("10.0 mA")]
            MicroAmpere10000 = 5,

            [Description("12.0 mA")]
            MicroAmpere12000 = 6,

            [Description("14.0 mA")]
            MicroAmpere14000 = 7,

            [Description("16.0 mA")]
            MicroAmpere16000 = 8,

            [Description("18.0 mA")]
            MicroAmpere18000 = 9,

            [Description("20.0 mA")]
            MicroAmpere20000 = 10,

            [Description("22.0 mA")]
            MicroAmpere22000 = 11,

            /// <summary>
            /// This step breaks the 2 mA spacing used from 4 mA to 22 mA, so it cannot be derived
            /// from its neighbours. Its raw value is given explicitly as 22500.
            /// </summary>
            [Description("22.5 mA")]
            MicroAmpere22500 = 12,

            [Description("23.0 mA")]
            MicroAmpere23000 = 13,
        }

        /// <summary>
        /// Gets parameter builder
        /// </summary>
        /// <returns>A parameter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // A new States member needs its own WithState pair here, or the builder has no raw
            // value for it. For example, WithState(20000, States.MicroAmpere20000) links raw 20000
            // µA to ordinal 10, shown as "20.0 mA".
            return new LongParameterBuilder<OutputFixedValueParameter>()
                .WithVariableId("V_Fixed_IOut_uA")
                .WithSubIndex(2)
                .WithTitle("Fixed Iout")
                .WithState(0, States.Disable)
                .WithState(3500, States.MicroAmpere3500)
                .WithState(4000, States.MicroAmpere4000)
                .WithState(6000, States.MicroAmpere6000)
                .WithState(8000, States.MicroAmpere8000)
                .WithState(10000, States.MicroAmpere10000)
                .WithState(12000, States.MicroAmpere12000)
                .WithState(14000, States.MicroAmpere14000)
                .WithState(16000, States.MicroAmpere16000)
                .WithState(18000, States.MicroAmpere18000)
                .WithState(20000, States.MicroAmpere20000)
                .WithState(22000, States.MicroAmpere22000)
                .WithState(22500, States.MicroAmpere22500)
                .WithState(23000, States.MicroAmpere23000);
        }
    }
}
