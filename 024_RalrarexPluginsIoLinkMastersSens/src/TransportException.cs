/*
 * Exception that can carry the raw packet bytes being handled when it was raised.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

public class TransportException : Exception
{
    public TransportException(string message)
        : base(message)
    {
    }

    public TransportException(string message, byte[] packet)
        : base(message)
    {
        Packet = packet;
    }

    public byte[] Packet { get; }
}
