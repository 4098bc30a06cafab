/*
 * Passes on broadcast traffic from one device. The service subscribes to the transport layer's
 * received-PDU event at construction. Each incoming PDU goes through HandleBroadcastPdu, which
 * drops PDUs from other sources. Of those left, it raises BroadcastReceived for broadcast-type
 * PDUs and for peer-to-peer PDUs sent to the global address. Dispose removes the subscription.
 */
using System;
using Ralrarex.Common.J1939.Protocol.Transport;

namespace Ralrarex.Common.J1939.Protocol.Broadcast
{
    public class BroadcastReceivedEventArgs : EventArgs
    {
        public BroadcastReceivedEventArgs(Pdu pdu)
        {
            Pdu = pdu;
        }

        public Pdu Pdu { get; }
    }

    public interface IBroadcastService : IDisposable
    {
        event EventHandler<BroadcastReceivedEventArgs> BroadcastReceived;
    }

    public class BroadcastService : IBroadcastService
    {
        public event EventHandler<BroadcastReceivedEventArgs> BroadcastReceived;

        private readonly byte _deviceAddress;
        private readonly ITransportLayer _transportLayer;

        public BroadcastService(ITransportLayer transportLayer, byte deviceAddress)
        {
            _transportLayer = transportLayer;
            // Subscribing here starts delivery as soon as the object exists; until Dispose runs,
            // the transport layer's event holds a reference to this service.
            _transportLayer.PduReceived += TransportLayerPduReceived;
            _deviceAddress = deviceAddress;
        }

        public void Dispose()
        {
            _transportLayer.PduReceived -= TransportLayerPduReceived;
        }

        public void HandleBroadcastPdu(Pdu pdu)
        {
            // Only PDUs whose source address equals the address given at construction get through;
            // all others are ignored silently.
            if (!IsSourceAddressDeviceAddress(pdu.Id))
            {
                return;
            }

            switch (pdu.Id.Communication)
            {
                case Id.CommunicationType.PeerToPeer:
                    // Example: a peer-to-peer PDU with PduSpecific 0xFF is addressed to all nodes,
                    // so it is raised as a broadcast; one with PduSpecific 0x00 is dropped.
                    if (IsDestinationGlobalAddress(pdu.Id))
                    {
                        BroadcastReceived?.Invoke(this, new BroadcastReceivedEventArgs(pdu));
                    }

                    break;
                case Id.CommunicationType.Broadcast:
                    BroadcastReceived?.Invoke(this, new BroadcastReceivedEventArgs(pdu));
                    break;
                default:
                    // Any other communication value throws, and the exception reaches whatever
                    // raised PduReceived on the transport layer.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void TransportLayerPduReceived(object sender, PduReceivedEventArgs e)
        {
            HandleBroadcastPdu(e.Pdu);
        }

        private bool IsSourceAddressDeviceAddress(Id id)
        {
            return id.SourceAddress == _deviceAddress;
        }

        private static bool IsDestinationGlobalAddress(Id id)
        {
            return id.PduSpecific == 0xFF;
        }
    }
}
