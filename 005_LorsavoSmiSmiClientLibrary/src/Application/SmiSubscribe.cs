/*
 * Builds a subscribe request: ArgBlockId 0xB002, one byte (1 to subscribe, 0 to unsubscribe), then
 * a 32-bit bitmap of the selected services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiSubscribe
    {
        /// <summary>
        /// A bitmap value with only bit 0 set. Several bits can be combined into a single
        /// serviceId.
        /// </summary>
        public const uint ServiceIdPdIn = 0x00000001;

        public static byte[] GetMessageBytes(byte port, bool subscribe, uint serviceId, IBitConverter bitConverter)
        {
            var temp = new List<byte>();
            temp.AddRange(bitConverter.GetBytes((ushort)0xB002)); //ArgBlockId
            temp.Add(Convert.ToByte(subscribe)); //Subscribe
            temp.AddRange(bitConverter.GetBytes(serviceId)); //Bitmap of selected service
            return temp.ToArray();
        }
    }
}
