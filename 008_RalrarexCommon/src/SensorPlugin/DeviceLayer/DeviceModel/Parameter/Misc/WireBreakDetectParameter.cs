/*
 * Wraps sub-index 4 of V_Wire_Break_Detect as a two-state long setting. The nested enum names the
 * states, and the builder registers one DeviceState per value, so raw 0 reads as Disabled and raw
 * 1 as Enabled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire
{
    public class WireBreakDetectParameter : LongParameterDecoratorBase, IWireBreakDetectParameter
    {
        /// <summary>
        /// Enum values equal the raw codes passed to DeviceState below, so the two lists must
        /// change together.
        /// </summary>
        public enum States
        {
            [Description("Disabled")]       Disabled = 0,
            [Description("Enabled")]        Enabled = 1,
        }

        public WireBreakDetectParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each WithState pairs a raw value with its enum entry and display text, and only raw
            // 0 and 1 get states here.
            return new LongParameterBuilder<WireBreakDetectParameter>()
                   .WithVariableId("V_Wire_Break_Detect")
                   .WithSubIndex(4)
                   .WithTitle("Wire break detect")
                   .WithState(new DeviceState(0, States.Disabled, "Disabled"))
                   .WithState(new DeviceState(1, States.Enabled, "Enabled"));
        }
    }
}
