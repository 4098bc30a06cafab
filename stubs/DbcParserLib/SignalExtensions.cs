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
            if (string.IsNullOrEmpty(signal.Multiplexing))
            {
                return new MultiplexingInfo(MultiplexingRole.None);
            }

            return new MultiplexingInfo(signal.Multiplexing == "M" ? MultiplexingRole.Multiplexor : MultiplexingRole.Multiplexed);
        }
    }
}
