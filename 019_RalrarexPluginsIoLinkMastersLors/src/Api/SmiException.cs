/*
 * Carries the code CheckResponse returned when a Smi call fails, with the default exception
 * message.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiException : Exception
    {
        public SmiException(ushort errorCode) : base ()
        {
            ErrorCode = errorCode;
        }

        public ushort ErrorCode { get; }
    }
}
