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
    }

    public static class NumberFormatConstants
    {
        public const string SiPrefixFormatTooltip = "Values are displayed using the standard SI prefixes\n(e.g. 1k equals 1000, 1m equals 0.001)";

        public const string ScientificFormatTooltip = "Values are displayed using the scientific format\n(e.g. 1E3 equals 1000, 1E-3 equals 0.001)";
    }
}
