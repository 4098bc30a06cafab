/*
 * Wraps one received PDU as a broadcast message.
 */
namespace Ralrarex.Common.J1939.Protocol.Broadcast
{
    public class J1939BroadcastMessage
    {
        public J1939BroadcastMessage(Pdu pdu)
        {
            Pdu = pdu;
        }

        public Pdu Pdu { get; }
    }
}
