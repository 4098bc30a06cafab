/*
 * Maps the device's oil filling code to named states. Each state carries a Description text, and
 * the builder is given the enum as the parameter's state set.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class OilFillingParameter : LongParameterDecoratorBase
    {
        /// <summary>
        /// The numeric values are device codes and are not contiguous: 0x2 has no member, and 0xFF
        /// is the catch-all.
        /// </summary>
        public enum States
        {
            [Description("Without, P > 40 bar")]
            State0 = 0x0,

            [Description("Standard oil")]
            State1 = 0x1,

            /// <summary>
            /// State2 is code 0x3, not 0x2, so the member name does not match its value here.
            /// </summary>
            [Description("NSF H1 listed (FDA approved)")]
            State2 = 0x3,

            [Description("Halocarbon")]
            State3 = 0x4,

            /// <summary>
            /// 0xFF covers any filling not listed above.
            /// </summary>
            [Description("Others")]
            State4 = 0xFF
        }

        public OilFillingParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// WithStates attaches the States enum so the raw long is read as one of these codes.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<OilFillingParameter>()
                        .WithVariableId("Oil filling type")
                        .WithTitle("Oil filling")
                        .WithStates<OilFillingParameter.States>();
        }
    }
}
