/*
 * Exception carrying a part number string; the base message stays at its default.
 */
using System;

namespace Ralrarex.Common.J1939.Device.Exceptions
{
    public class R600VPartNumberIncompatibleException : Exception
    {
        public R600VPartNumberIncompatibleException(string partNumber)
        {
            PartNumber = partNumber;
        }

        public string PartNumber { get; }
    }
}
