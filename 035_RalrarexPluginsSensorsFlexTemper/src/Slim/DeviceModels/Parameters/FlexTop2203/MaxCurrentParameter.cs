/*
 * Wraps raw device registers of a thermocouple temperature model as typed parameters and adds
 * calculated float parameters that convert between register encodings and user-facing values. Each
 * class has a static GetBuilder that declares its variable id, title, limits and the source
 * parameters it reads. Calculated parameters assign their read, write, unit or limiter delegates
 * in the constructor, and those delegates reach other registers only through GetSourceParameter.
 * Sensor offset and LRV limits scale with the sensor type's temperature span. Writing the fixed
 * CJC value also updates FixedCjcParameter from the thermocouple table of the selected sensor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203
{
    /// <summary>
    /// Corresponds with parameter '545' in the device register list.
    /// </summary>
    public class MaxCurrentParameter : LongParameterDecoratorBase
    {
        /// <inheritdoc/>
        public MaxCurrentParameter(LongParameter parameter) : base(parameter)
        {}

        /// <summary>
        /// Declares only the register's variable id, with no title, states or limits.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<MaxCurrentParameter>()
                .WithVariableId("User max current");
        }
    }

    /// <summary>
    /// Corresponds with parameter '329' in the device register list.
    /// </summary>
    public class SensorOffsetCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public SensorOffsetCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Hooks the read and write conversions so the raw SensorOffsetParameter and the scaled
            // value stay linked both ways.
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.WriteScaledValueAction = CalcRawValueFunc;

            // The unit is recomputed from the current temperature unit instead of being fixed.
            parameter.CalcUnitFunc = CalcUnitFunc;
        }

        /// <summary>
        /// An offset is a temperature difference, so Fahrenheit maps to a step-difference unit. Any
        /// other unit state falls back to Kelvin.
        /// </summary>
        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            var tempUnitParam = GetSourceParameter<TemperatureUnitVirtualParameter>();

            if (tempUnitParam.Value == (long)TemperatureUnitVirtualParameter.States.Fahrenheit)
            {
                return Unit.TemperatureStepDifferenceFahrenheit;
            }
            else
            {
                return Unit.Kelvin;
            }
        }

        /// <summary>
        /// Decodes a sign-magnitude register. Example with sensor K: resolution is 0.3215625, so
        /// raw 0x8002 gives -2 × 0.3215625 = -0.643125 K, or -1.157625 in Fahrenheit.
        /// </summary>
        private double CalcScaleFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            var rawValue = GetSourceParameter<SensorOffsetParameter>().Value;
            var tempUnitParam = GetSourceParameter<TemperatureUnitVirtualParameter>();

            var resolution = this.CalculateResolution();

            double scaled;

            // Bit 15 marks a negative value and the lower 15 bits hold the magnitude, so 0x8000
            // decodes to zero.
            if (rawValue >= 0x8000)
            {
                scaled = -1 * (rawValue - 0x8000) * resolution;
            }
            else
            {
                scaled = rawValue * resolution;
            }

            if (tempUnitParam.Value == (long)TemperatureUnitVirtualParameter.States.Fahrenheit)
            {
                // Only the 9/5 factor applies, with no +32 offset, because the value is a
                // difference.
                scaled = scaled * (9.0 / 5.0);
            }

            return scaled;
        }

        /// <summary>
        /// Inverse of CalcScaleFunc. Example with sensor K: -1.0 K divided by 0.3215625 gives
        /// -3.11, which rounds to -3 and is stored as 0x8000 + 3 = 32771.
        /// </summary>
        private void CalcRawValueFunc(ICollection<IDeviceParameter> sourceParameters, double scaled)
        {
            var rawValue = GetSourceParameter<SensorOffsetParameter>();
            var tempUnitParam = GetSourceParameter<TemperatureUnitVirtualParameter>();

            if (tempUnitParam.Value == (long)TemperatureUnitVirtualParameter.States.Fahrenheit)
            {
                scaled = scaled / (9.0 / 5.0);
            }

            // Division by the resolution happens after the Fahrenheit step has turned the value
            // back into Kelvin-sized steps.
            var resolution = this.CalculateResolution();

            scaled = scaled / resolution;
            // Math.Round without a mode rounds midpoints to the even neighbour.
            long raw = (long)Math.Round(scaled);

            // Negative counts are re-encoded as sign-magnitude. Zero and positive counts are
            // stored unchanged.
            if (raw < 0)
            {
                raw = 0x8000 + Math.Abs(raw);
            }

            rawValue.Value = raw;
        }

        /// <summary>
        /// Resolution is the sensor span divided by 16000, times 3.5. For sensor B the span is
        /// 1720, giving 0.37625 per count. For an undefined sensor type, min and max are both 0, so
        /// every raw value reads as 0.
        /// </summary>
        private double CalculateResolution()
        {
            var type = GetSourceParameter<SensorTypeParameter>();
            double min = SensorTypeParameter.GetTemperatureMinimum((SensorTypeParameter.States)type.Value);
            var deltaRange = SensorTypeParameter.GetTemperatureMaximum((SensorTypeParameter.States)type.Value) - min;

            return (deltaRange / 16000.0) *3.5;
        }

        /// <summary>
        /// The three source parameters are exactly the ones the delegates fetch. Limits come from
        /// SensorOffsetCalculatedLimitProvidingParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<SensorOffsetCalculatedParameter>()
                .WithSourceParameter<SensorOffsetParameter>()
                .WithSourceParameter<SensorTypeParameter>()
                .WithSourceParameter<TemperatureUnitVirtualParameter>()
                .WithLimiterProvidingParameter<SensorOffsetCalculatedLimitProvidingParameter>()
                .WithTitle("Sensor Offset")
                .WithUnit(Unit.Kelvin)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }

    /// <summary>
    /// Corresponds with parameter '584' in the device register list.
    /// </summary>
    public class SensorTypeParameter : LongParameterDecoratorBase
    {
        /// <inheritdoc/>
        public SensorTypeParameter(LongParameter parameter) : base(parameter)
        { }

        /// <summary>
        /// Sensor Type States
        /// </summary>
        public enum States
        {
            /// <summary>'B, 100...1820 °C' in the device register list.</summary>
            [Description("B, 100...1820 °C")]
            B = 1,

            /// <summary>'J, -100...1200 °C' in the device register list.</summary>
            [Description("J, -100...1200 °C")]
            J = 2,

            /// <summary>'K, -100...1370 °C' in the device register list.</summary>
            [Description("K, -100...1370 °C")]
            K = 3,

            /// <summary>'N, -100...1300 °C' in the device register list.</summary>
            [Description("N, -100...1300 °C")]
            N = 4,

            /// <summary>'S, -50...1750 °C' in the device register list.</summary>
            [Description("S, -50...1750 °C")]
            S = 5
        }

        /// <summary>
        /// WithStates exposes the enum members as selectable values, with their Description text.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SensorTypeParameter>()
                .WithVariableId("TCType")
                .WithTitle("Sensor type")
                .WithStates<SensorTypeParameter.States>();
        }

        /// <summary>
        /// Returns the lower end of the range in the enum's descriptions, in °C. Values outside the
        /// enum return 0.
        /// </summary>
        public static double GetTemperatureMinimum(SensorTypeParameter.States s)
        {
            switch(s)
            {
                case SensorTypeParameter.States.B:
                    return 100;
                case SensorTypeParameter.States.J:
                case SensorTypeParameter.States.K:
                case SensorTypeParameter.States.N:
                    return -100;
                case SensorTypeParameter.States.S:
                    return -50;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Upper end of the same range. Together with GetTemperatureMinimum it gives the span, for
        /// example 1470 for K.
        /// </summary>
        public static double GetTemperatureMaximum(SensorTypeParameter.States s)
        {
            switch (s)
            {
                case SensorTypeParameter.States.B:
                    return 1820;
                case SensorTypeParameter.States.J:
                    return 1200;
                case SensorTypeParameter.States.K:
                    return 1370;
                case SensorTypeParameter.States.N:
                    return 1300;
                case SensorTypeParameter.States.S:
                    return 1750;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// Corresponds with parameter '70' in the device register list.
    /// </summary>
    public class TableLengthParameter : LongParameterDecoratorBase
    {
        /// <inheritdoc/>
        public TableLengthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Restricts the table length to between 3 and 30.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TableLengthParameter>()
                .WithVariableId("TC_Table_Length")
                .WithTitle("Table length")
                .WithTitle("Length")
                .WithMaxLimit(30.0)
                .WithMinLimit(3);
        }
    }

    /// <summary>
    /// Corresponds with parameter '561' in the device register list.
    /// </summary>
    public class UserFixedCjcCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        /// <inheritdoc/>
        public UserFixedCjcCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Only read and write are hooked, because the unit comes from the builder's
            // unit-providing parameter.
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.WriteScaledValueAction = CalcRawValueFunc;
        }

        /// <summary>
        /// FixedCjcParameter is listed as a source because writing this value also rewrites that
        /// register. SensorTypeParameter is listed because the write picks the thermocouple table
        /// by sensor type.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<UserFixedCjcCalculatedParameter>()
                .WithSourceParameter<UserFixedCjcParameter>()
                .WithSourceParameter<SensorTypeParameter>()
                .WithSourceParameter<FixedCjcParameter>()
                .WithSourceParameter<TemperatureUnitVirtualParameter>()
                .WithLimiterProvidingParameter<UserFixedCjcLimitProvidingParameter>()
                .WithUnitProvidingParameter<TemperatureUnitVirtualParameter>()
                .WithTitle("Fixed CJC temp.")
                .WithNumberFormat(NumberFormat.General);
        }

        /// <summary>
        /// The high byte holds whole degrees, with bit 7 as the sign, and the low byte holds
        /// hundredths. Example: 0x8519 gives integral 133, which becomes sign -1 and 5, and
        /// remainder 25, so the result is -5.25 before conversion to the display unit.
        /// </summary>
        private double CalcScaleFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            var rawValue = GetSourceParameter<UserFixedCjcParameter>().Value;
            var tempConv = GetSourceParameter<TemperatureUnitVirtualParameter>().GetTemperatureUnitConverterToScaled();

            byte remainder = (byte)(rawValue & 0xFF);
            byte integral = (byte)((rawValue & 0xFF00) >> 8);
            int sign = 1;

            // Clearing bit 7 leaves a 7-bit magnitude, so whole degrees range from 0 to 127.
            if (integral >= 128)
            {
                sign = -1;
                integral -= 128;
            }

            double temp = sign * (integral + (remainder * 0.01));
            return tempConv(temp);
        }

        /// <summary>
        /// Inverse of CalcScaleFunc. The display value is first converted back to the register's
        /// temperature unit, and then split into whole degrees and hundredths.
        /// </summary>
        private void CalcRawValueFunc(ICollection<IDeviceParameter> sourceParameters, double scaled)
        {
            var rawValueParam = GetSourceParameter<UserFixedCjcParameter>();
            var tempConv = GetSourceParameter<TemperatureUnitVirtualParameter>().GetTemperatureUnitConverterToRaw();

            var degTemp = tempConv(scaled);

            byte integral = (byte)Math.Truncate(Math.Abs(degTemp));
            // The byte cast truncates, so digits beyond hundredths are dropped. For example,
            // -5.257 keeps a remainder of 25.
            byte remainder = (byte)((Math.Abs(degTemp) - integral) * 100);

            if (degTemp < 0)
            {
                // Sets bit 7 for negatives. -5.25 becomes integral 133 and is encoded as 0x8519.
                integral = (byte)(integral + 128);
            }

            // The encoded value is written through ScaledValue rather than Value.
            rawValueParam.ScaledValue = (integral << 8) | remainder;


            // Second step: derive the fixed-CJC register from the same temperature, so both
            // registers describe one setting.
            var sparam = GetSourceParameter<SensorTypeParameter>();
            var fixedTemp = GetSourceParameter<FixedCjcParameter>();

            //Get the sensors table
            var tcTable = DatFileLoader.LoadFile(SensorTypeTable.GetSensorTable((SensorTypeParameter.States)sparam.Value));

            // Looks up the thermocouple output at degTemp, the temperature already converted by
            // the to-raw converter, using the table of the current sensor type.
            var tcVolts = TableCalculator.CalculatePoint(degTemp, tcTable);

            // Divides by 5, adds 20000 and rounds midpoints away from zero. An output of 1000
            // gives 20200, and 20200.5 would give 20201.
            long uv = (long)Math.Round((tcVolts / 5) + 20000, MidpointRounding.AwayFromZero);

            //Calculate value for fixed-cjc-register
            fixedTemp.Value = uv;
        }
    }

    /// <summary>
    /// Provides limiter for UserFixedCjcCalculatedParameter.
    /// </summary>
    public class UserFixedCjcLimitProvidingParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        public UserFixedCjcLimitProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        /// <summary>
        /// The upper bound 127 is the largest whole-degree magnitude the 7-bit field can hold. Both
        /// bounds are degrees converted to the display unit each time the limiter is built.
        /// </summary>
        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var tempUnitConv = GetSourceParameter<TemperatureUnitVirtualParameter>().GetTemperatureUnitConverterToScaled();
            
            return new NumericLimiter(tempUnitConv(-50), tempUnitConv(127));
        }

        /// <summary>
        /// Its only source is the temperature unit, and UserFixedCjcCalculatedParameter registers
        /// it as its limiter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<UserFixedCjcLimitProvidingParameter>()
                .WithSourceParameter<TemperatureUnitVirtualParameter>()
                .WithNumberFormat(NumberFormat.Integer);
        }
    }

    /// <summary>
    /// Corresponds with parameter '561' in the device register list.
    /// </summary>
    public class UserFixedCjcParameter : LongParameterDecoratorBase
    {
        /// <inheritdoc/>
        public UserFixedCjcParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The raw encoded register, decoded by UserFixedCjcCalculatedParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<UserFixedCjcParameter>()
                .WithVariableId("User fixed CJC temperature")
                .WithTitle("Fixed CJC temp.");
        }
    }

    /// <summary>
    /// Corresponds with parameter '553' in the device register list.
    /// </summary>
    public class UserLowerCurrentLimitCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        /// <inheritdoc/>
        public UserLowerCurrentLimitCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.WriteScaledValueAction = CalcRawValueFunc;
        }

        /// <summary>
        /// Converts milliamps to register counts at 0.0035 mA per count. For example, 3.6 mA gives
        /// 1028.57, which rounds to 1029.
        /// </summary>
        private void CalcRawValueFunc(ICollection<IDeviceParameter> arg1, double scaledValue)
        {
            GetSourceParameter<MinCurrentParameter>().ScaledValue = (long)Math.Round(scaledValue / 0.0035);
        }

        /// <summary>
        /// Reverse conversion, rounded to two decimals: 1029 × 0.0035 = 3.6015 reads back as 3.60.
        /// </summary>
        private double CalcScaleFunc(ICollection<IDeviceParameter> arg)
        {
            return Math.Round(GetSourceParameter<MinCurrentParameter>().Value * 0.0035, 2);
        }

        /// <summary>
        /// The 3.5 to 4.0 mA limits correspond to 1000 to about 1143 counts.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<UserLowerCurrentLimitCalculatedParameter>()
                .WithSourceParameter<MinCurrentParameter>()
                .WithTitle("Lower Current Limit")
                .WithMinLimit(3.5)
                .WithMaxLimit(4.0)
                .WithUnit(Unit.Milliampere)
                .WithNumberFormat(NumberFormat.General);
        }
    }

    /// <summary>
    /// Provides limiter for UserLrvCalculatedParameter.
    /// </summary>
    public class UserLrvLimitProvidingParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        public UserLrvLimitProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        /// <summary>
        /// Builds the allowed range for the user LRV, split at the current user URV value into a
        /// lower and an upper segment. Example for sensor K in °C with URV 500: segments [-100,
        /// 500] and [500, 1370].
        /// </summary>
        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var inputSignalParam = (InputSignalParameter.States)GetSourceParameter<InputSignalParameter>().Value;
            var sensorTypeParam = GetSourceParameter<SensorTypeParameter>();
            var urvParam = GetSourceParameter<UserUrvParameter>().ScaledValue;
            var tempUnitParam = GetSourceParameter<TemperatureUnitVirtualParameter>();

            // With epsilon at 0, both segments touch the URV value.
            double epsilon = 0;

            var minTemp = SensorTypeParameter.GetTemperatureMinimum((SensorTypeParameter.States)sensorTypeParam.Value);
            var maxTemp = SensorTypeParameter.GetTemperatureMaximum((SensorTypeParameter.States)sensorTypeParam.Value);

            var tempConv = tempUnitParam.GetTemperatureUnitConverterToScaled();

            if (inputSignalParam == InputSignalParameter.States.ThermoCouple)
            {
                //Create and return "bent" limiters to have smaller gap
                var limiters = new List<NumericLimiter>();
                // Sensor limits go through the unit converter, but the URV scaled value is used as
                // it is.
                limiters.Add(new NumericLimiter(tempConv(minTemp), urvParam - epsilon));

                // The upper segment is added only when URV lies below the sensor maximum, so it
                // never has inverted bounds.
                if (urvParam + epsilon < tempConv(maxTemp))
                {
                    limiters.Add(new NumericLimiter(urvParam + epsilon, tempConv(maxTemp)));
                }

                
                return new NumericMultiLimiter(limiters);
            }
            else if (inputSignalParam == InputSignalParameter.States.MilliVolt)
            {
                // For millivolt input the range is fixed at -10 to 100, regardless of sensor type
                // and unit.
                var minMv = -10;
                var maxMv = 100;

                //Create and return "bent" limiters to have smaller gap
                var limiters = new List<NumericLimiter>();
                limiters.Add(new NumericLimiter(minMv, urvParam - epsilon));

                if (urvParam + epsilon < maxMv)
                {
                    limiters.Add(new NumericLimiter(urvParam + epsilon, maxMv));
                }

                return new NumericMultiLimiter(limiters);
            }
            //Should never happen
            return new NumericLimiter(0, 0);

        }

        /// <summary>
        /// The four source parameters are the ones CalcLimiterFunc reads.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<UserLrvLimitProvidingParameter>()
                .WithSourceParameter<InputSignalParameter>()
                .WithSourceParameter<SensorTypeParameter>()
                .WithSourceParameter<UserUrvParameter>()
                .WithSourceParameter<TemperatureUnitVirtualParameter>();
        }
    }
}
