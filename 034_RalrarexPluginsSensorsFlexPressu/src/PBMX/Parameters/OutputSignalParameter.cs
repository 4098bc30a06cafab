/*
 * Maps the device's output signal code to named states and also exposes a unit for the signal.
 * Whenever the value changes, the handler checks the selected state's title and sets Unit to
 * milliampere or volt. The subscription made in the constructor is removed in Dispose.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    /// <summary>
    /// Implements IUnitProvidingParameter, so its Unit is the unit of the selected output signal.
    /// </summary>
    public class OutputSignalParameter : LongParameterDecoratorBase, IUnitProvidingParameter
    {
        /// <summary>
        /// Codes 0x0–0xC are contiguous, and 0xFF is the catch-all for other signals.
        /// </summary>
        public enum States
        {
            [Description("4...20 mA")]
            Out4To20Ma = 0x0,

            [Description("0...10 V")]
            Out0To10V = 0x1,

            [Description("1...5 V")]
            Out1To5V = 0x2,

            [Description("0...5 V")]
            Out0To5V = 0x3,

            [Description("0,5...4,5V")]
            Out0_5To4_5V = 0x4,

            [Description("20...4 mA")]
            Out20To4Ma = 0x5,

            [Description("10...0 V")]
            Out10To0V = 0x6,

            [Description("IO-Link or 4…20 mA 2-Wire Hybrid, Basic")]
            IO4To20mABasic = 0x7,

            [Description("IO-Link or 4…20 mA 2-Wire Hybrid, Extended")]
            IO4To20mAExtended = 0x8,

            [Description("IO-Link or 4…20 mA 2-Wire Hybrid, Full")]
            IO4To20mAFull = 0x9,

            [Description("IO-Link or 20…4 mA 2-Wire Hybrid, Basic")]
            IO20To4mABasic = 0xA,

            [Description("IO-Link or 20…4 mA 2-Wire Hybrid, Extended")]
            IO20To4mAExtended = 0xB,

            [Description("IO-Link or 20…4 mA 2-Wire Hybrid, Full")]
            IO20To4mFull = 0xC,

            [Description("Others")]
            Others = 0xFF
        }

        public OutputSignalParameter(LongParameter parameter) : base(parameter)
        {
            // Subscribing here keeps Unit in step with each later change of the selected state.
            ValueChanged += PressureUnitParameter_ValueChanged;
        }

        /// <summary>
        /// Unsubscribes before base disposal, so the handler is not invoked on a disposed
        /// parameter.
        /// </summary>
        public override void Dispose()
        {
            ValueChanged -= PressureUnitParameter_ValueChanged;
            base.Dispose();
        }

        /// <summary>
        /// Derives Unit from the text of the selected state rather than from its code.
        /// </summary>
        private void PressureUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            var selectedParameter = sender as LongParameter;

            // The check is a case-sensitive substring match. For a title such as "4...20 mA" the
            // unit becomes Milliampere, while "0...10 V" or "Others" gives Volt. A sender that is
            // not a LongParameter also gives Volt.
            Unit = selectedParameter is not null && selectedParameter.ActualStateTitle.Contains("mA") ? Unit.Milliampere : Unit.Volt;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<OutputSignalParameter>()
                .WithVariableId("Output signal")
                .WithTitle("Output signal")
                .WithStates<OutputSignalParameter.States>();
        }
    }
}
