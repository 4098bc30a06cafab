/*
 * Carries one decoded DM1 message and the timestamp of the PDU it arrived in, for
 * ApplicationLayer.DtcReceived.
 */
namespace Ralrarex.Common.J1939.Protocol.Application;

public class DtcReceivedEventArgs : EventArgs
{
    public DtcReceivedEventArgs(DM01Message dm01Message, DateTime pduTimeStamp)
    {
        Dm01Message = dm01Message;
        PduTimeStamp = pduTimeStamp;
    }

    public DM01Message Dm01Message { get; }

    public DateTime PduTimeStamp { get; }
}
