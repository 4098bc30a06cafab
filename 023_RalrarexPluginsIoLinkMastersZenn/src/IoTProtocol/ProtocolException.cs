/*
 * Is thrown when a protocol reply lacks usable data, and carries only a message.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class ProtocolException : Exception
    {
        public ProtocolException(string message)
            : base(message) { }
    }
}
