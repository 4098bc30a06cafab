using System;

namespace Ralrarex.Common.Devices.IoLink.ErrorHandling
{
    /// <summary>
    /// The master, or the way to it, failed; Code is the master's own error code where it gave one.
    /// </summary>
    public class IoLinkMasterCommunicationException : Exception
    {
        public IoLinkMasterCommunicationException(int code, string message) : base(message)
        {
            Code = code;
        }

        public IoLinkMasterCommunicationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public int Code { get; }
    }
}
