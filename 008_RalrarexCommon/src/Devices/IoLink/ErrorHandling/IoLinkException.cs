using System;

namespace Ralrarex.Common.Devices.IoLink.ErrorHandling
{
    /// <summary>
    /// The IO-Link device refused a request; ErrorCode is the IO-Link ErrorType it answered with.
    /// </summary>
    public class IoLinkException : Exception
    {
        public IoLinkException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
