/*
 * Raw byte-packet channel: open, close, send, and an event for each received packet.
 */
using System;


namespace Lorsavo.Smi.SmiClientLibrary.Transport
{
    public interface ITransport
    {
        event EventHandler<Byte[]> PacketReceived;

        bool IsOpen { get; }
        void Open();

        void Close();

        void Send(byte[] request);
    }
}
