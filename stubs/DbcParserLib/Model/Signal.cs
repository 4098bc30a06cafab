// Stands in for the DbcParserLib package's Signal and its enums (not served by any registry here).
using System.Collections.Generic;

namespace DbcParserLib.Model
{
    public enum DbcValueType
    {
        Signed,
        Unsigned,
        IEEEFloat,
        IEEEDouble
    }

    public enum MultiplexingRole
    {
        None,
        Multiplexor,
        Multiplexed
    }

    /// <summary>
    /// One signal of a message: where its bits lie in the frame, how the raw value is scaled
    /// (physical = raw * Factor + Offset), its limits, unit, value table and comment.
    /// </summary>
    public class Signal
    {
        public string Name { get; set; }

        public Message Parent { get; set; }

        public ushort StartBit { get; set; }

        public ushort Length { get; set; }

        /// <summary>
        /// 1: little endian (Intel), 0: big endian (Motorola), as written after the '@'.
        /// </summary>
        public byte ByteOrder { get; set; }

        public DbcValueType ValueType { get; set; }

        public double Factor { get; set; } = 1;

        public double Offset { get; set; }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// The multiplexer indicator as written: "M" for the multiplexor, "m3" for a signal of
        /// group 3, null for a plain signal.
        /// </summary>
        public string Multiplexing { get; set; }

        /// <summary>
        /// Raw values and their texts from the VAL_ line of this signal; null when it has none.
        /// </summary>
        public IReadOnlyDictionary<int, string> ValueTableMap { get; set; }

        /// <summary>
        /// The text of the signal's CM_ SG_ line; null when it has none.
        /// </summary>
        public string Comment { get; set; }
    }
}
