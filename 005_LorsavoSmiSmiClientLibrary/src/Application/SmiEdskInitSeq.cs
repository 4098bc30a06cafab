/*
 * Builds the EDSK init-sequence request from the EdskInitSeq ID, power-off time, exclamation-mark
 * packet count, start pause, packet pause and response wait time. With two-byte ushort encodings
 * the message is always 2 + 2 + 2 + 1 + 1 + 2 = 10 bytes.
 */
using System.Collections.Generic;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiEdskInitSeq
    {
        public ushort ArgBlockId { get; private set; }
        public ushort PowerOffTime { get; private set; }
        public ushort ExclamationMarkPackets { get; private set; }
        public byte StartPause { get; private set; }
        public byte PacketPause { get; private set; }
        public ushort ResponseWaitTime { get; private set; }

        public static byte[] GetMessageBytes(ushort powerOffTime, ushort exclamationMarkPackets, byte startPause, byte packetPause, ushort responseWaitTime, IBitConverter bitConverter)
        {
            var answerBytes = new List<byte>();
            answerBytes.AddRange(bitConverter.GetBytes(SmiArgIds.EdskInitSeq));
            answerBytes.AddRange(bitConverter.GetBytes(powerOffTime));
            answerBytes.AddRange(bitConverter.GetBytes(exclamationMarkPackets));
            // The two pause values are single bytes added raw, so they bypass the converter and
            // carry no byte order.
            answerBytes.Add(startPause);
            answerBytes.Add(packetPause);
            answerBytes.AddRange(bitConverter.GetBytes(responseWaitTime));
            return answerBytes.ToArray();
        }
    }
}
