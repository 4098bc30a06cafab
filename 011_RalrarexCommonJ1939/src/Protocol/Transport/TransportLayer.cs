using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.J1939.Protocol.DataLink;
using Ralrarex.Common.J1939.Protocol.Transport.TransferState;
using Nito.AsyncEx;

namespace Ralrarex.Common.J1939.Protocol.Transport;

public class PduReceivedEventArgs : EventArgs
{
    #region Properties

    public Pdu Pdu { get; }

    #endregion

    #region Constructor

    public PduReceivedEventArgs(Pdu pdu)
    {
        Pdu = pdu;
    }

    #endregion
}

public class PduSentEventArgs : EventArgs
{
    #region Properties

    public Pdu Pdu { get; }

    #endregion

    #region Constructor

    public PduSentEventArgs(Pdu pdu)
    {
        Pdu = pdu;
    }

    #endregion
}

public class TransportLayer : ITransportLayer
{
    #region Properties

    /// <summary>
    /// max number of bytes written at each data packet 
    /// </summary>
    private const int DataBytesPerMessage = 7;
    /// <summary>
    /// max wait time for clear to send
    /// </summary>
    private const int SendThreadTimeOut = 2000;

    /// <summary>
    /// Calsssname used Logging
    /// </summary>
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<TransportLayer>.Create();

    /// <summary>
    /// Async lock handler for thread safety 
    /// Ensures that only one thread accesses protected resourses
    /// </summary>
    private static readonly AsyncLock TransferHandlerAsyncLock = new();

    /// <summary>
    /// Cancels the send thread if triggered
    /// </summary>
    private readonly CancellationToken _cancellationToken;

    /// <summary>
    /// Triggered to cancel the send thread if it hang indefinitly
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    /// <summary>
    /// The used interface to DataLink Layer
    /// </summary>
    private readonly IDataLinkLayer _dataLink;

    /// <summary>
    /// Handles all time overlaping and interleaved messages
    /// </summary>
    private readonly Dictionary<byte, ITransferHandler> _transferHandlers = new();

    #endregion

    #region Constructor 

    public TransportLayer(IDataLinkLayer dataLink)
    {
        _dataLink = dataLink;
        _dataLink.PduReceived += DataLink_PduReceived;
        _cancellationToken = _cancellationTokenSource.Token;
    }

    #endregion

    #region Events

    /// <inheritdoc/>
    public event EventHandler<PduReceivedEventArgs>? PduReceived;

    #endregion

    #region Methods

    /// <inheritdoc/>
    public void Dispose()
    {
        _dataLink.PduReceived -= DataLink_PduReceived;
        // Cancelling ends running send loops and any lock waits that use this token.
        _cancellationTokenSource.Cancel();
    }

    /// <inheritdoc/>
    public async Task Transmit(Id id, byte[] data)
    {
        await Transmit(new Pdu(id, data));
    }

    /// <inheritdoc/>
    public async Task Transmit(Pdu pdu)
    {
        // Payloads over 8 bytes go through the transport protocol. Shorter ones go out as a single
        // frame.
        if (DataNeedsToBeFragmented(pdu))
        {
            // The handler is registered before the announcement, so a Clear To Send that arrives
            // at once can find it.
            CreateTransferHandlerToSendData(pdu);
            AnnounceDataTransfer(pdu);

            await SendSegmentedData((byte)pdu.Id.PduSpecific);
        }
        else
        {
            _dataLink.SendPdu(pdu);
        }
    }

    #endregion

    #region Send Transmission

    /// <summary>
    /// Starts the sending process by giving the target adress
    /// </summary>
    private async Task SendSegmentedData(byte deviceAddress)
    {
        //creates stopwatch to ensure thread doesnt hang indefinitely
        var sw = new Stopwatch();
        sw.Start();

        // Each pass takes the lock, checks the handler state, and sends at most one packet.
        while (!_cancellationToken.IsCancellationRequested)
        {
            Id? id;
            byte[]? data;
            byte sequenceNumber;

            //Handles Time Overlaping and Interleaved Messages with AsyncLock 
            using (await TransferHandlerAsyncLock.LockAsync(_cancellationToken))
            {
                //checks if transferhandler still avaiable 
                if (!_transferHandlers.TryGetValue(deviceAddress, out var handler))
                {
                    var message = $"Could not find TransferHandler for address {deviceAddress:X}.";
                    Logger.Debug(message);
                    throw new Exception(message);
                }

                //Casts to send again (neccesary for future implementations)
                var sendHandler = handler as TransferHandlerSend;
                if (sendHandler == null)
                {
                    var message =
                        $"Did not get correct TransferHandler for address {deviceAddress:X}. A transfer handler of type TransferHandlerSend is necessary";
                    Logger.Debug(message);
                    throw new Exception(message);
                }

                //Checks if Data is ready to send
                if (sendHandler.State != TransferState.TransferState.DataTransfer)
                {
                    //timeourt check for sending
                    if (sw.ElapsedMilliseconds > SendThreadTimeOut)
                    {
                        var message =
                            $"Did not receive a \"Clear To Send\" message from device with address {deviceAddress:X}.";
                        Logger.Debug(message);
                        throw new Exception(message);
                    }
                    continue;
                }

                //checks if boradcast address
                var dstAddress = sendHandler.Pdu.Id.Communication == Id.CommunicationType.Broadcast
                    ? Constants.AddressBroadCast
                    : sendHandler.Pdu.Id.PduSpecific;
                // Data packets use PGN 0xEB00, sent to the destination or to the global address.
                id = Id.CreateId(0xEB, dstAddress, 0, 7, 0, 0);

                // Completion is detected on the pass after the last packet, and the handler is
                // then removed below.
                if (sendHandler.DataSent >= sendHandler.Pdu.Data.Length)
                {
                    sendHandler.State = TransferState.TransferState.Completed;
                    break;
                }

                //increases Sequence Number
                sendHandler.SequenceNumber++;
                sequenceNumber = sendHandler.SequenceNumber;
                data = sendHandler.Pdu.Data.Skip(sendHandler.DataSent).Take(DataBytesPerMessage).ToArray();
                sendHandler.DataSent += data.Length;
            }

            //sends Byte 
            SendDataSegment(id, sequenceNumber, data);

            //perodic sending 
            await Task.Delay(10,_cancellationToken);
        }
        //removes the handler of the finished transmission
        using (await TransferHandlerAsyncLock.LockAsync(_cancellationToken))
        {
            _transferHandlers.Remove(deviceAddress);
        }
    }

    /// <param name="id">Target Address</param>
    /// <param name="sequenceNumber">Current Byte</param>
    /// <param name="data">Data to Send</param>
    private void SendDataSegment(Id id, byte sequenceNumber, byte[] data)
    {
        var packageData = new List<byte>{ sequenceNumber };
        packageData.AddRange(data);

        // Every data packet is padded to 8 bytes. For example, a last packet of sequence byte plus
        // 6 data bytes gets one fill byte.
        while (packageData.Count < Constants.MaxDataBytesPerCanMessage)
        {
            packageData.Add(Constants.ByteFill);
        }

        var pdu = new Pdu(id, packageData.ToArray());

        _dataLink.SendPdu(pdu);
    }
    #endregion

    #region Receive Transmission

    /// <summary>
    /// Main method to Handel the received Messages and routes the data
    /// </summary>
    private void DataLink_PduReceived(object? sender, PduReceivedEventArgs pduReceivedEventArgs)
    {
        var pdu = pduReceivedEventArgs.Pdu;

        //Router for Messages
        switch (pdu.Pgn)
        {
            case 0xEB00:
                ReceiveBroadcastDataTransportMessages(pdu);
                break;
            case 0xEC00:
                HandleDataTransportMessages(pdu);
                break;
            default:
                PduReceived?.Invoke(this, new PduReceivedEventArgs(pdu));
                break;
        }
    }

    /// <summary>
    /// Receiving Messages sent as broadcast messages with no handshake communication 
    /// </summary>
    /// <param name="pdu">Recieved Packet</param>
    private void ReceiveBroadcastDataTransportMessages(Pdu pdu)
    {
        // Byte 0 is the sequence number, so an empty frame cannot be used.
        if (pdu.Data.Length == 0)
        {
            return;
        }

        Pdu? finalPduForReceivedData = null;
        // This is the synchronous form of the same lock that the async send loop uses.
        using (TransferHandlerAsyncLock.Lock(_cancellationToken))
        {
            //Ensures there is a transferhandler alive(avoids intersperced fragmented messages errors)
            if (!_transferHandlers.TryGetValue(pdu.SourceAddress, out var transferHandler))
            {
                return;
            }

            //check if transferhandler is for receiving 
            if (transferHandler is not TransferHandlerReceive receiveHandler)
            {
                return;
            }

            //Checks the correct sequence number of the message
            if (pdu.Data[0] == receiveHandler.Packets.Count + 1)
            {
                //Appends packages together
                receiveHandler.Packets.Add(pdu);
            }

            //Checks if message is complete yet
            if (receiveHandler.NumberOfPackages == receiveHandler.Packets.Count)
            {
                //combines bytes 
                var data = new List<byte>();
                foreach (var recievedVarPacket in receiveHandler.Packets)
                {
                    // Strips the sequence byte from each packet.
                    data.AddRange(recievedVarPacket.Data.Skip(1));
                }

                //New PDU to provide whole message at once; a broadcast (BAM) transfer gets no acknowledge
                if (pdu.Id.PduSpecific != Constants.AddressBroadCast)
                {
                    SendEndOfMessageAck(receiveHandler.DeviceAddress, (ushort)receiveHandler.NumberOfBytes,
                        receiveHandler.NumberOfPackages,
                        receiveHandler.Pgn);
                }

                // The fill bytes are trimmed using the announced size. For example, 20 bytes in 3
                // packets collect 21 bytes, and 1 is dropped.
                var byteArrayData = data.Take((int)receiveHandler.NumberOfBytes).ToArray();
                finalPduForReceivedData =
                    new Pdu(Id.CreateIdFromPgn(receiveHandler.Pgn, receiveHandler.DeviceAddress, 0, 6),
                        byteArrayData);

                // The event is raised after the lock is released, because AsyncLock is not
                // reentrant and subscribers may transmit.
                _transferHandlers.Remove(pdu.SourceAddress);
            }
        }

        if (finalPduForReceivedData is { } completedPdu)
        {
            PduReceived?.Invoke(this, new PduReceivedEventArgs(completedPdu));
        }
    }

    /// <summary>
    /// Tells the Sending Device that the receiver is ready for data transmission with address
    /// </summary>
    /// <param name="targetAddress">Used Sending Address</param>
    private void SendClearToSend(uint targetAddress)
    {
        using (TransferHandlerAsyncLock.Lock(_cancellationToken))
        {
            if (!_transferHandlers.TryGetValue((byte)targetAddress, out var transferHandler))
            {
                return;
            }

            if (transferHandler is not TransferHandlerReceive receiveHandler)
            {
                return;
            }

            //Creates clear to send Message with Pgn number + number of Packages 
            var id = Id.CreateId(0xEC, targetAddress, 0, 7, 0, 0);
            // Layout: control byte, packets allowed (all of them), next packet number 1, two fill
            // bytes, then the PGN with its low byte first.
            var data = new byte[] {
                Constants.ControlByte.CLR, receiveHandler.NumberOfPackages, 1, Constants.ByteFill,
                Constants.ByteFill, (byte)(receiveHandler.Pgn & 0x0000FF),
                (byte)((receiveHandler.Pgn & 0x00FF00) >> 8), (byte)((receiveHandler.Pgn & 0xFF0000) >> 16) };
            
            _dataLink.SendPdu(new Pdu(id, data));
        }
    }
    
    /// <summary>
    /// Announces the Receiver that the amount of packages that get send and thats a big message thats gonna be huge h
    /// </summary>
    /// <param name="pdu"></param>
    private void AnnounceDataTransfer(Pdu pdu)
    {
        var dstAddress = pdu.Id.Communication == Id.CommunicationType.Broadcast
            ? Constants.AddressBroadCast
            : pdu.Id.PduSpecific;

        var id = Id.CreateId(0xEC, dstAddress, 0, 7, 0, 0);
        // This rounds up: 20 bytes gives 3 packets. The count fits in a byte only up to 1785 bytes
        // (255 × 7).
        var numberOfPackages = (byte)Math.Ceiling(pdu.Data.Length / (double)DataBytesPerMessage);

        //Creates right Control byte for setting the State 
        var data = new byte[]
        {
            pdu.Id.Communication == Id.CommunicationType.Broadcast ? Constants.ControlByte.MPDU : Constants.ControlByte.MPCTS,
            (byte)(pdu.Data.Length & 0x00FF),
            (byte)((pdu.Data.Length & 0xFF00) >> 8),
            numberOfPackages,
            Constants.ByteFill,
            (byte)(pdu.Pgn & 0x0000FF),
            (byte)((pdu.Pgn & 0x00FF00) >> 8),
            (byte)((pdu.Pgn & 0xFF0000) >> 16)
        };
        
        _dataLink.SendPdu(new Pdu(id, data));
    }

    /// <summary>
    /// Tells the sender that the data stream with given number of packages and bytes reached the receiver
    /// </summary>
    /// <param name="targetAddress">Target of the sender</param>
    /// <param name="numberOfBytes">Amount of of sended Bytes</param>
    /// <param name="numberOfPackages">Amount of send Packages</param>
    /// <param name="pgn">The Index Number</param>
    private void SendEndOfMessageAck(uint targetAddress,
        ushort numberOfBytes,
        byte numberOfPackages,
        uint pgn)
    {
        //Creates Message that Contains the Control Byte for ending
        var id = Id.CreateId(0xEC, targetAddress, 0, 7, 0, 0);
        
        // The acknowledge echoes the announced size, packet count and PGN back to the sender.
        var data = new byte[] {
            Constants.ControlByte.EOMA, (byte)(numberOfBytes & 0x00FF), (byte)((numberOfBytes & 0xFF00) >> 8),
            numberOfPackages, Constants.ByteFill, (byte)(pgn & 0x0000FF), (byte)((pgn & 0x00FF00) >> 8),
            (byte)((pgn & 0xFF0000) >> 16) 
        };
        
        _dataLink.SendPdu(new Pdu(id, data));
    }

    /// <summary>
    ///  Calls Receiving Process 
    /// </summary>
    /// <param name="pdu">Recieved Message</param>
    private void HandleDataTransportMessages(Pdu pdu)
    {
        if (pdu.Data.Length == 0)
        {
            return;
        }

        //Switchcase to Deduct type of control byte send by other sender 
        switch (pdu.Data[0])
        {
            //Gets overwritten by other reading method
            case Constants.ControlByte.MPDU:
                // Fields are read up to byte 7, so shorter announcements are ignored.
                if (pdu.Data.Length < 8)
                {
                    break;
                }
                CreateTransferHandlerToReceiveData(pdu.SourceAddress, pdu.Data);
                break;
            
            case Constants.ControlByte.MPCTS:
                if (pdu.Data.Length < 8)
                {
                    break;
                }
                CreateTransferHandlerToReceiveData(pdu.SourceAddress, pdu.Data);
                // The handler must exist first, because SendClearToSend looks it up and returns
                // silently otherwise.
                SendClearToSend(pdu.SourceAddress);
                break;

            // Address is ready to receive messages
            case Constants.ControlByte.CLR:
                SetStateToDataTransfer(pdu);
                break;

            // Sender of message
            case Constants.ControlByte.EOMA:
                break;

            // Receiving Acknowledge with Message transmisstion impossible
            case Constants.ControlByte.CNA:
                // Accepted and ignored; no transfer state changes.
                break;

            default:
                // This throws inside the data link's PduReceived handler, so the exception
                // propagates to whatever raised that event.
                throw new Exception("Unsupported control byte!");
        }
    }
    
    /// <summary>
    /// Sets the state of The Sender from a receiver to data transmission 
    /// </summary>
    private void SetStateToDataTransfer(Pdu clearToSendPdu)
    {
        using (TransferHandlerAsyncLock.Lock(_cancellationToken))
        {
            //Ensures transferhandler is active
            if (!_transferHandlers.TryGetValue(clearToSendPdu.SourceAddress, out var transferHandler))
            {
                return;
            }

            if (transferHandler is not TransferHandlerSend sendHandler)
            {
                return;
            }

            //Sets state to data transmit because message is for him 
            sendHandler.State = TransferState.TransferState.DataTransfer;
        }
    }


    /// <summary>
    /// New Handler for Every Message dependent with corresponding device address
    /// </summary>
    /// <param name="sourceAddress"></param>
    /// <param name="data"></param>
    private void CreateTransferHandlerToReceiveData(byte sourceAddress, byte[] data)
    {
        var transferHandler = new TransferHandlerReceive
        {
            DeviceAddress = sourceAddress,
            NumberOfBytes = BitConverter.ToUInt16(data.Skip(1).Take(2).ToArray(), 0),
            NumberOfPackages = data[3],
            Pgn = ((uint)data[7] << 16) | ((uint)data[6] << 8) | data[5],
            Packets = new List<Pdu>()
        };

        AttachTransferHandler(sourceAddress, transferHandler);
    }

    private TransferHandlerSend CreateTransferHandlerToSendData(Pdu pdu)
    {
        // A broadcast transfer gets no Clear To Send, so it starts directly in DataTransfer.
        var state = pdu.Id.Communication == Id.CommunicationType.Broadcast
            ? TransferState.TransferState.DataTransfer
            : TransferState.TransferState.WaitingForClearToSend;

        var transferHandler = new TransferHandlerSend()
        {
            Pdu = pdu,
            State = state
        };

        AttachTransferHandler((byte)pdu.Id.PduSpecific, transferHandler);

        return transferHandler;
    }

    /// <summary>
    /// AsyncLock-synchronized method to only use one TransferHandler at a time.
    /// </summary>
    private void AttachTransferHandler(byte sourceAddress, ITransferHandler transferState)
    {
        using (TransferHandlerAsyncLock.Lock(_cancellationToken))
        {
            // An existing transfer for the address is discarded, so a stale one cannot block a new
            // connection.
            if (_transferHandlers.ContainsKey(sourceAddress))
            {
                //Throws away different transferhandlers for that address
                //This is done to prevent the module from stalling when getting a connection to a device with another open connection to it
                _transferHandlers.Remove(sourceAddress);
            }

            _transferHandlers.Add(sourceAddress, transferState);
        }
    }

    /// <summary>
    /// Checks frame size
    /// </summary>
    private static bool DataNeedsToBeFragmented(Pdu pdu)
    {
        // 8 bytes is the largest payload of a single CAN frame.
        return pdu.Data.Length > 8;
    }
    #endregion
}
