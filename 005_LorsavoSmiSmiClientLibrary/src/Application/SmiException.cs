/*
 * Exception carrying a 16-bit error code, set once by the constructor and read-only afterwards;
 * the base message stays at its default.
 */
using System;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiException : Exception
    {
        public SmiException(ushort errorCode)
        {
            ErrorCode = errorCode;
        }

        public ushort ErrorCode { get; }
    }
}
