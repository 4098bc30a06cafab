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

        /// <summary>
        /// ErrorType 0x8041: the device refused a parameter set at the end of a block download.
        /// </summary>
        public bool HasInconsistentParameterSetErrorCode() => ErrorCode == 0x8041;
    }
}
