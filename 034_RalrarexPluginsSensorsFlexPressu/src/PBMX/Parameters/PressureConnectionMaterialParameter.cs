/*
 * Maps the device's pressure connection material code to named states with descriptive texts, and
 * the builder is given this enum as the state set. The parameter has no further logic.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    /// <summary>
    /// A plain decorator whose meaning comes from the States enum attached in GetBuilder.
    /// </summary>
    public class PressureConnectionMaterialParameter : LongParameterDecoratorBase
    {
        /// <summary>
        /// Codes 0x0–0x9 are contiguous, and each member name StateN matches its value N. The
        /// exception is State10, which is 0xFF.
        /// </summary>
        public enum States
        {
            [Description("Stainless steel 1,4404, AISI 316L, P ≤ 40 bar")]
            State0 = 0x0,

            [Description("Stainless steel 1,4571, AISI 316Ti, P ≤ 40 bar")]
            State1 = 0x1,

            [Description("Stainless steel 1,4301, AISI 304 L, P ≤ 40 bar")]
            State2 = 0x2,

            [Description("Stainless steel 1.4435, AISI 316L, P ≤ 40 bar")]
            State3 = 0x3,

            [Description("Hastelloy-C, P ≤ 40 bar")]
            State4 = 0x4,

            [Description("Titanium")]
            State5 = 0x5,

            [Description("Stainless steel 1.4435 low ferrite, AISI 316L, P ≤ 40 bar")]
            State6 = 0x6,

            [Description("Stainless steel 1,4404 / electropolished Ra 0.4, AISI 316L, P ≤ 40 bar")]
            State7 = 0x7,

            [Description("Stainless steel 1,4435 / electropolished Ra 0.4, AISI 316L, P ≤ 40 bar")]
            State8 = 0x8,

            [Description("Stainless steel 1.4539 (for seawater application)")]
            State9 = 0x9,

            /// <summary>
            /// 0xFF marks any material that is not listed, so its value is not 10 even though its
            /// name is State10.
            /// </summary>
            [Description("Others")]
            State10 = 0xFF,
        }

        public PressureConnectionMaterialParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Registers the material codes under the pressure connection material variable ID.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<PressureConnectionMaterialParameter>()
                .WithVariableId("Pressure connection material")
                .WithTitle("Connection material")
                .WithStates<PressureConnectionMaterialParameter.States>();
        }
    }
}
