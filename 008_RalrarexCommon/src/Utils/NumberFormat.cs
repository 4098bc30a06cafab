using System.ComponentModel;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Each member's Description is a .NET custom numeric format string; Default, HexaDecimal and
    /// Undefined carry none, so callers cannot use the Description alone for those three.
    /// </summary>
    public enum NumberFormat
    {
        Default,

        [Description("")] Undefined,

        [Description("0")] Integer,

        [Description("0.0")] OneDecimal,

        [Description("0.00")] TwoDecimal,

        [Description("0.000")] ThreeDecimal,

        [Description("0.0000")] FourDecimal,

        [Description("0.00000")] FiveDecimal,

        [Description("0.000000")] SixDecimal,

        /// <summary>
        /// Leading zeros pad to four digits, so 42 shows as "0042".
        /// </summary>
        [Description("0000")]
        [Tooltip("Four digit integer with leading zeros")]
        FourDigitInteger,

        /// <summary>
        /// "#" digits are optional, so 2.5 shows as "2.5" and 2.567 as "2.57".
        /// </summary>
        [Description("0.##")] DynamicDecimal,

        /// <summary>
        /// The trailing "S" is not a standard .NET format character, so this string needs custom
        /// handling to produce SI prefixes.
        /// </summary>
        [Description("0.##S")]
        [Tooltip(NumberFormatConstants.SiPrefixFormatTooltip)]
        DynamicDecimalWithSiPrefixes,

        [Description("0.###")] DynamicThreeDecimal,

        [Description("0.####")] DynamicFourDecimal,

        [Description("0.###S")]
        [Tooltip(NumberFormatConstants.SiPrefixFormatTooltip)]
        DynamicThreeDecimalWithSiPrefixes,

        /// <summary>
        /// The first decimal is always shown and two more only if needed, so 2 shows as "2.0" and
        /// 2.1234 as "2.123".
        /// </summary>
        [Description("0.0##")] OneToThreeDecimal,

        [Description("0.0####")] OneToFiveDecimal,

        [Description("0.0#####")] OneToSixDecimal,

        /// <summary>
        /// Despite the name, the second decimal is optional, so 2.5 shows as "2.5" and 2.567 as
        /// "2.57".
        /// </summary>
        [Description("0.0#")] FixedDecimal,

        /// <summary>
        /// One optional decimal in scientific notation, so 1234 shows as "1.2E3".
        /// </summary>
        [Description("0.#E0")]
        [Tooltip(NumberFormatConstants.ScientificFormatTooltip)]
        Scientific,

        HexaDecimal,

        /// <summary>
        /// No format of its own: an axis picks one from its scale type and range.
        /// </summary>
        Auto,

        [Description("0")] Long,

        [Description("0.###")] Decimal,

        /// <summary>
        /// Up to seven decimals and never scientific, so 0.1234567 shows as "0.1234567".
        /// </summary>
        [Description("0.#######")] GeneralWithoutScientific,

        /// <summary>
        /// The general format, as <see cref="Default"/>: no format string, so a number is written
        /// with all its significant digits.
        /// </summary>
        General,

        SignificantDigits,

        /// <summary>
        /// At most one decimal place, as the CleverLevel shows its hysteresis and damping.
        /// </summary>
        [Description("0.#")] UpToOneDecimalPlace,
        /// <summary>
        /// No format given: it stands for the <see cref="Default"/> format.
        /// </summary>
        NA = Default,

        /// <summary>
        /// The older name of <see cref="HexaDecimal"/>.
        /// </summary>
        Hex = HexaDecimal,

        /// <summary>
        /// The name the linearisation table gives <see cref="HexaDecimal"/>.
        /// </summary>
        Hexlike = HexaDecimal,

        /// <summary>
        /// The formats the PADxx plugin names for its measurement value (scaled by 0.1, so one
        /// decimal) and its accumulated value (no format the code shows: the default one).
        /// </summary>
        MI5346_21 = OneDecimal,

        MI0958_21 = Default,

        /// <summary>
        /// Decimals with their trailing zeros kept, as the PADxx switch values show them: one.
        /// </summary>
        WithDecimalsAndTrailingZeros = OneDecimal,

        /// <summary>
        /// Plain numbers, neither scientific nor with an SI prefix; it stands for the
        /// <see cref="Default"/> format, which a chart replaces by its scale type's default.
        /// </summary>
        NonScientificNotationWithoutPostfix = Default,

        /// <summary>
        /// The names the measurement groups and gauges give <see cref="Integer"/> and
        /// <see cref="FixedDecimal"/>.
        /// </summary>
        [Description("0")] IntegralNumber = Integer,

        [Description("0.0#")] FixedDecimals = FixedDecimal,

        [Description("0.00")] F2 = TwoDecimal,

        // The names the sensor plugins give the formats above.
        Original = Default,

        IEEE754Float = Default,

        Float32 = Default,

        [Description("0")] Int32 = Integer,

        [Description("0")] Int = Integer,

        [Description("0")] Integer0 = Integer,

        [Description("0")] Zero = Integer,

        [Description("0.0")] Fixed1 = OneDecimal,

        [Description("0.0")] One = OneDecimal,

        [Description("0.0")] OneDigit = OneDecimal,

        [Description("0.0")] Precision1 = OneDecimal,

        [Description("0.0")] _1 = OneDecimal,

        [Description("0.000")] Decimals3 = ThreeDecimal,

        [Description("0.000")] _3 = ThreeDecimal,

        [Description("0.00000")] N5 = FiveDecimal,

        HexWith0x = HexaDecimal,

        [Description("0.0")] N1 = OneDecimal,

        [Description("0.000")] F3 = ThreeDecimal,

        [Description("0.0000")] F4 = FourDecimal,

        [Description("0.0000")] N4 = FourDecimal,

        /// <summary>
        /// The names plugin 056 gives existing formats: two and three decimals, optional decimals
        /// for distances in metres, integers, hexadecimal, and the general format for a value as
        /// it is.
        /// </summary>
        [Description("0.00")] Float02 = TwoDecimal,

        [Description("0.000")] ThreeDecimalPlaces = ThreeDecimal,

        [Description("0.##")] Good = DynamicDecimal,

        [Description("0.###")] DetailedNumber = DynamicThreeDecimal,

        [Description("0.0#")] FixedPoint = FixedDecimal,

        [Description("0")] Number = Integer,

        [Description("0")] Percentage = Integer,

        HEX = HexaDecimal,

        Hex32 = HexaDecimal,

        Float = General,

        Value = General,

        U4 = General,

        /// <summary>
        /// The names plugin 039 gives three and two decimals.
        /// </summary>
        [Description("0.000")] N3 = ThreeDecimal,
        // The names the Flex sensor plugins give whole and decimal numbers.
        [Description("0")] Unsigned16 = Integer,

        [Description("0.000")] Format1_000 = ThreeDecimal,

        [Description("0.00")] Fixed2 = TwoDecimal,

        [Description("0")] Signed32 = Integer,

        [Description("0.00")] Double2 = TwoDecimal,

        [Description("0.00000")] Double5 = FiveDecimal,
        [Description("0.0")] f1 = OneDecimal,
        [Description("0.0")] Float1 = OneDecimal,

        [Description("0.0")] Float_1 = OneDecimal,

        /// <summary>
        /// The names the GIMxxx plugin gives the three-decimal and the general format.
        /// </summary>
        [Description("0.000")] Decimal3 = ThreeDecimal,

        Width15 = General,

        /// <summary>
        /// The names the EAMxxx plugin gives one, two and six decimals.
        /// </summary>
        [Description("0.0")] Deci = OneDecimal,

        [Description("0.0")] DotSeparator___0__e = OneDecimal,

        [Description("0.00")] TwoDecimalPlaces = TwoDecimal,

        [Description("0.00")] CustomFormat_0_00 = TwoDecimal,

        [Description("0.000000")] DotSeparator___0_eeeeee = SixDecimal,

        [Description("0.0")] Point0 = OneDecimal,
        [Description("0.00")] Point00 = TwoDecimal,
        [Description("0.000")] Point000 = ThreeDecimal,
        [Description("0.0000")] Float4 = FourDecimal,
        [Description("0.00000")] Float5 = FiveDecimal,
        [Description("0.00000")] F5 = FiveDecimal,
        [Description("0.#E0")] Exponential1 = Scientific,
        [Description("0.#E0")] Exponential2 = Scientific,
        FLOAT_VALUE = General,
        GG = General,

        NF20 = General,

        // The names the Flex sensor plugins give whole and decimal numbers.
        [Description("0")] Unsigned32 = Integer,

        [Description("0")] Signed16 = Integer,

        [Description("0.00000")] Unit5Format = FiveDecimal,

        [Description("0.0#")] Double = FixedDecimal,

        [Description("0.000000")] Double6 = SixDecimal
    }

    public static class NumberFormatConstants
    {
        public const string SiPrefixFormatTooltip = "Values are displayed using the standard SI prefixes\n(e.g. 1k equals 1000, 1m equals 0.001)";

        public const string ScientificFormatTooltip = "Values are displayed using the scientific format\n(e.g. 1E3 equals 1000, 1E-3 equals 0.001)";
    }
}
