/*
 * Builds an EDSK-mode request from the EdskMode ID, the activate flag and the 32-bit baud rate.
 * Each field is encoded by the supplied IBitConverter, which also sets how wide the bool is.
 */
using System.Collections.Generic;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiEdskActivate
    {
        public static byte[] GetMessageBytes(bool activate, uint baudrate, IBitConverter bitConverter)
        {
            var answerBytes = new List<byte>();
            answerBytes.AddRange(bitConverter.GetBytes(SmiArgIds.EdskMode));
            answerBytes.AddRange(bitConverter.GetBytes(activate));
            answerBytes.AddRange(bitConverter.GetBytes(baudrate));
            return answerBytes.ToArray();
        }
    }
}
