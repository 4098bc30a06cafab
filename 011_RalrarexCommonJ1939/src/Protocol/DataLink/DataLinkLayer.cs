using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Signals;
namespace Ralrarex.Common.J1939.Protocol.DataLink;

public class DataLinkLayer : IDataLinkLayer
{
    #region Properties
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<DataLinkLayer>.Create();

    /// <summary>
    /// Interface to inclusive Can layer
    /// </summary>
    private readonly ICanChannel _canChannel;

    /// <summary>
    /// Functional pointer to the service address set by the used API layer
    /// </summary>
    private readonly Func<byte> _getServiceToolAddress;

    /// <summary>
    /// Connects to a IObserverble To receive all things added to the Buffer
    /// </summary>
    private readonly IDisposable _subscription;
    #endregion

    #region Constructor 
    public DataLinkLayer(ICanChannel canChannel, Func<byte> getServiceToolAddress)
    {
        _canChannel = canChannel;
        _getServiceToolAddress = getServiceToolAddress;
        // OnNext receives frames from the channel from this point until Dispose releases the
        // subscription.
        _subscription = _canChannel.Subscribe(OnNext);
    }
    #endregion

    #region Events

    /// <inheritdoc/>
    public event EventHandler<PduReceivedEventArgs>? PduReceived;

    /// <inheritdoc/>
    public event EventHandler<PduSentEventArgs>? PduSent;

    #endregion

    #region Methods

    /// <inheritdoc/>
    public void Dispose()
    {
        _subscription.Dispose();
    }

    /// <inheritdoc/>
    public void SendPdu(Pdu pdu)
    {
        //Ensures that the Sending is assigned with a source address
        if (pdu.SourceAddress == 0)
        {
            // A source address of 0 counts as unset. The service tool address is read at send
            // time, so a later change of address applies to the next PDU.
            pdu.SetSourceAddress(_getServiceToolAddress());
        }

        //Rescales and timestamps PDU (done by other modules)
        _canChannel.Send(pdu.Id.IdValue, pdu.Data, out var sendData, true);

        Logger.Debug("TX\t " + Ralrarex.Common.J1939.Protocol.Utils.PrintCanFrame(sendData));

        //Events to know whats going on
        PduSent?.Invoke(this, new PduSentEventArgs(pdu));
    }

    /// <summary>
    /// Handles received PDU and fires PduReceived if Pdu is for us
    /// </summary>
    /// <param name="sample">Collects CanFrame wrapped in signal analyasis module to have physical data</param>
    private void OnNext(Sample<CanFrame> sample)
    {
        //Gets Calculated Id and dismisses Raw Frame 
        var pdu = new Pdu(new Id(sample.Value.Id), sample.Value.Data, sample.AcquisitionTime);

        Logger.Debug("RX\t " + Ralrarex.Common.J1939.Protocol.Utils.PrintCanFrame(sample));

        //Ensures that Pdu is for Api
        if (IsFrameRelevant(pdu.Id))
        {
        PduReceived?.Invoke(this, new PduReceivedEventArgs(pdu));
    }
    }

    /// <summary>
    /// Checks if the received PDU is relevant to the API layer
    /// </summary>
    private bool IsFrameRelevant(Id id)
    {
        // Only frames meant for this node reach PduReceived. Peer-to-peer frames for other nodes
        // are dropped here.
        switch (id.Communication)
        {
            //For Peer-2-Peer messages through service Address
            case Id.CommunicationType.PeerToPeer:
                // The destination is compared against the current service tool address on every
                // frame, or against the global address.
                return id.PduSpecific == _getServiceToolAddress() ||
                       id.PduSpecific == Constants.AddressBroadCast;

            case Id.CommunicationType.Broadcast:
                // Broadcast frames have no destination address, so they are always passed on.
                return true;

            default:
                // Any other communication type is dropped.
                return false;
        }
    }
    #endregion
}
