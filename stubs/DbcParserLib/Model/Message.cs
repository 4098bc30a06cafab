// Stands in for the DbcParserLib package's Message (not served by any registry here).
using System.Collections.Generic;

namespace DbcParserLib.Model
{
    /// <summary>
    /// One message of a DBC file (a BO_ line) with the signals (SG_ lines) that follow it.
    /// </summary>
    public class Message
    {
        /// <summary>
        /// The CAN identifier; for an extended frame the file's flag bit 31 is taken off, leaving the
        /// 29-bit identifier.
        /// </summary>
        public uint ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The node that sends the message; Vector__XXX when the file names none.
        /// </summary>
        public string Transmitter { get; set; }

        public List<Signal> Signals { get; } = new List<Signal>();
    }
}
