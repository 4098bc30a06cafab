/*
 * Builds the ten-byte EDSK init sequence arg block that Smi.SMI_EdskInitSeq sends. In order it
 * holds the EdskInitSeq id, the power-off time, the exclamation mark packet count, the start
 * pause, the packet pause and the response wait time. The ushort fields are written in the
 * machine's byte order and the two pauses as single bytes. The arguments are copied unchanged, so
 * the master alone gives the times their units.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiEdskInitSeq
    {
        public ushort ArgBlockId { get; private set; }
        public ushort PowerOffTime { get; private set; }
        public ushort ExclamationMarkPackets { get; private set; }
        public byte StartPause { get; private set; }
        public byte PacketPause { get; private set; }
        public ushort ResponseWaitTime { get; private set; }

        public static byte[] GetMessageBytes(
                ushort powerOffTime,
                ushort exclamationMarkPackets,
                byte startPause,
                byte packetPause,
                ushort responseWaitTime
       )
        {
            var dataList = new List<byte>();
            dataList.AddRange(BitConverter.GetBytes(SmiArgIds.EdskInitSeq));
            dataList.AddRange(BitConverter.GetBytes(powerOffTime));
            dataList.AddRange(BitConverter.GetBytes(exclamationMarkPackets));
            dataList.Add(startPause);
            dataList.Add(packetPause);
            dataList.AddRange(BitConverter.GetBytes(responseWaitTime));
            return dataList.ToArray();
        }
    }
}
