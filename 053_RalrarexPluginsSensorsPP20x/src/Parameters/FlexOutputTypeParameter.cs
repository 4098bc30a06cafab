/*
 * Wraps a long device parameter whose value selects one of seven analog output types, and keeps
 * two derived properties in step with it: a Unit of milliampere or volt, and a NumericLimiter for
 * the UI. Each ValueChanged event runs UpdateLimitsAndUnit, which reads ActualStateFlag, picks the
 * range for that state and writes both properties. Dispose removes the subscription. GetBuilder
 * describes how the parameter is created.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class FlexOutputTypeParameter : LongParameterDecoratorBase, IUnitProvidingParameter, ILimiterProvidingParameter
    {
        public enum States
        {
            [Description("20-4 mA")]
            Analog20To4mA,
            [Description("4-20 mA")]
            Analog4To20mA,
            [Description("0-10 V")]
            Analog0To10V,
            [Description("1-5 V")]
            Analog1To5V,
            [Description("0-5 V")]
            Analog0To5V,
            [Description("0,5-4,5 V")]
            Analog0_5To4_5V,
            [Description("0-2 V")]
            Analog0To2V
        }

        /// <summary>
        /// Only subscribes here, so Unit and ProvidedUiLimit are not computed until the first
        /// ValueChanged event arrives.
        /// </summary>
        public FlexOutputTypeParameter(LongParameter parameter)
            : base(parameter) =>
            ValueChanged += PressureRangeParameter_ValueChanged;

        public override void Dispose()
        {
            // Detaches the handler added in the constructor, so this instance no longer reacts to
            // value changes.
            ValueChanged -= PressureRangeParameter_ValueChanged;
            base.Dispose();
        }

        private void PressureRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateLimitsAndUnit();

        private void UpdateLimitsAndUnit()
        {
            // Both limits stay 0 when ActualStateFlag is not a States value, which gives a range
            // of 0 to 0.
            float higherLimit = 0;
            float lowerLimit = 0;
            var activeState = ActualStateFlag;
            if (activeState is States state)
            {
                switch (state)
                {
                    // Both current modes share the 4 to 20 range. The limiter has no direction, so
                    // 20-4 mA and 4-20 mA differ only in the state value.
                    case States.Analog20To4mA:
                    case States.Analog4To20mA:
                        higherLimit = 20f;
                        lowerLimit = 4f;
                        break;
                    case States.Analog0To10V:
                        higherLimit = 10f;
                        lowerLimit = 0f;
                        break;
                    case States.Analog1To5V:
                        higherLimit = 5f;
                        lowerLimit = 1f;
                        break;
                    case States.Analog0To5V:
                        higherLimit = 5f;
                        lowerLimit = 0f;
                        break;
                    case States.Analog0_5To4_5V:
                        higherLimit = 4.5f;
                        lowerLimit = 0.5f;
                        break;
                    case States.Analog0To2V:
                        higherLimit = 2f;
                        lowerLimit = 0f;
                        break;
                }
            }

            // The unit comes from IsInMilliAmpereState, not from the switch, so it becomes Volt
            // whenever neither mA state is active.
            Unit = IsInMilliAmpereState() ? Unit.Milliampere : Unit.Volt;
            // A new limiter is built on every change; for Analog0_5To4_5V it spans 0.5 to 4.5.
            ProvidedUiLimit = new NumericLimiter(lowerLimit, higherLimit);
        }

        public NumericLimiter ProvidedUiLimit { get; set; }

        public bool IsInMilliAmpereState() => IsStateActive(States.Analog20To4mA) || IsStateActive(States.Analog4To20mA);

        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<FlexOutputTypeParameter>()
                .WithVariableId("Output_Type")
                .WithTitle("Output type")
                .WithSubIndex(0)
                .WithStates<States>();
    }
}
