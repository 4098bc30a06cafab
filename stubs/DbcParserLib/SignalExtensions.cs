// Stands in for the DbcParserLib package's signal extensions (not served by any registry here).
using DbcParserLib.Model;

namespace DbcParserLib
{
    public static class SignalExtensions
    {
        /// <summary>
        /// "M" marks the multiplexor, "mN" a signal sent when the multiplexor holds N ("mNM" is both:
        /// it counts as multiplexed).
        /// </summary>
        public static MultiplexingInfo MultiplexingInfo(this Signal signal)
        {
            var indicator = signal.Multiplexing;
            if (string.IsNullOrEmpty(indicator))
            {
                return new MultiplexingInfo(MultiplexingRole.None);
            }

            if (indicator == "M")
            {
                return new MultiplexingInfo(MultiplexingRole.Multiplexor);
            }

            var digits = indicator.Substring(1).TrimEnd('M');
            return new MultiplexingInfo(MultiplexingRole.Multiplexed, int.Parse(digits));
        }
    }
}
