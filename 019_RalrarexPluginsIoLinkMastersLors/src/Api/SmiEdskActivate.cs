/*
 * Builds the seven-byte EDSK mode arg block that Smi.SMI_EdskActivate sends: the EdskMode id, one
 * byte for the flag (1 or 0 from BitConverter) and the four-byte baud rate.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiEdskActivate
    {
        public static byte[] GetMessageBytes(
            bool activate,
            uint baudrate
       )
        {
            var dataList = new List<byte>();
            dataList.AddRange(BitConverter.GetBytes(SmiArgIds.EdskMode));
            dataList.AddRange(BitConverter.GetBytes(activate));
            dataList.AddRange(BitConverter.GetBytes(baudrate));
            return dataList.ToArray();
        }
    }
}
