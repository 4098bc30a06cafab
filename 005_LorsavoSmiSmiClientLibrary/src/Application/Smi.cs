/*
 * High-level SMI client. Each public SMI_ method builds an argument block and sends it through
 * ISmiProtocol.RequestSmiService with an expected reply id. CheckResponse then reads the error
 * status, and the method either returns the parsed reply or throws an SmiException. Device
 * services add one to the caller's port number, while master services use port 0. Unsolicited
 * broadcasts from the protocol go to PdInValuesReceived or IolEventReceived, and IO-Link events
 * are confirmed back over the same protocol. An instance built by Create owns its transport, and
 * Dispose then closes it.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Common.Utils.Endianness;
using Lorsavo.Smi.SmiClientLibrary.Protocol;
using Lorsavo.Smi.SmiClientLibrary.Transport;

namespace Lorsavo.Smi.SmiClientLibrary.Application;

public class Smi : IDisposable, ISmi
{
    /// <summary>
    /// SMI port number that addresses the master itself rather than a device.
    /// </summary>
    private const byte PortMaster = 0;
    /// <summary>
    /// Added to the caller's port number, so caller port 2 is sent as SMI port 3.
    /// </summary>
    private const int PortDeviceOffset = 1;

    /// <summary>
    /// Client id written into every request. SmiProtocol treats incoming packets whose first byte
    /// is 0 as broadcasts, not as service replies.
    /// </summary>
    private readonly byte _clientId = 0x01;
    /// <summary>
    /// Defaults to big-endian. The transport-based constructor replaces it when little-endian is
    /// requested, while the protocol-only constructor always keeps big-endian.
    /// </summary>
    private readonly IBitConverter _bitConverter = new BigEndianConverter();

    private readonly ISmiProtocol _protocol;
    private readonly ITransport? _transport;
    private readonly ICommunicationLogger? _logger;
    /// <summary>
    /// Set only by Create, and tells Dispose whether to close the transport.
    /// </summary>
    private bool _ownsTransport;


    public event EventHandler<SmiIolEvent> IolEventReceived;
    public event EventHandler<SmiPdIn> PdInValuesReceived;

    /// <summary>
    /// Creates a SMI client instance with connection to serial port
    /// </summary>
    public static Smi Create(string comport, bool useLittleEndian = false, ICommunicationLogger? logger = null)
    {
        // The same byte-order choice goes to the transport, which uses it to read each frame's
        // length field, and to the Smi constructor, which builds its own matching converter.
        IBitConverter bitConverter;
        if (useLittleEndian)
            bitConverter = new LittleEndianConverter();
        else
            bitConverter = new BigEndianConverter();

        var transport = new Transport.Transport(comport, bitConverter, logger);
        // Opening here starts the transport's reader task before the constructor sends the
        // activate request, so the reply can be received.
        transport.Open();

        var smi = new Smi(transport, useLittleEndian, logger);
        smi._ownsTransport = true;
        return smi;
    }


    public Smi(ITransport transport, bool useLittleEndian = false,
        ICommunicationLogger? logger = null)
    {
        if (useLittleEndian)
            _bitConverter = new LittleEndianConverter();

        // The protocol shares this instance's converter, so requests, replies and broadcasts all
        // use the same byte order.
        _transport = transport;
        _logger = logger;
        _protocol = new SmiProtocol(_transport, _bitConverter, logger);

        //activate interface
        if (!_transport.IsOpen)
            _transport.Open();

        // A failed activation is swallowed so that construction still succeeds. A timeout counts
        // as a failure because CheckResponse reports it as 0xFFFF. SMI_ActivateInterface can be
        // called again later.
        try
        {
            SMI_ActivateInterface();
        }
        catch
        {
            // ignored
        }

        // The handler is attached only after activation, so broadcasts arriving during the
        // activate call reach no handler.
        _protocol.BroadcastPacketReceived += BroadcastPacketReceived;
    }


    /// <summary>
    /// Takes a ready protocol and holds no transport. Disconnect and Dispose close nothing, and no
    /// activate request is sent.
    /// </summary>
    public Smi(ISmiProtocol protocol)
    {
        _protocol = protocol;
        _protocol.BroadcastPacketReceived += BroadcastPacketReceived;
    }

    private void BroadcastPacketReceived(object sender, SmiResponse message)
    {
        // A block id needs at least two bytes; shorter or missing blocks are ignored.
        if (message.ArgBlock == null || message.ArgBlock.Length < 2) return;

        // With the default converter, a block starting 0x10 0x01 gives 0x1001, which is routed to
        // PdInValuesReceived.
        var argId = _bitConverter.ToUInt16(message.ArgBlock, 0);
        switch (argId)
        {
            case 0x1001:
                PdInValuesReceived?.Invoke(this, SmiPdIn.ParseBytes(message.ArgBlock, _bitConverter));
                break;
            // Both event block ids are parsed the same way, and each is confirmed with its own id.
            case 0xa000:
            case 0xa001:
            {
                // The confirmation reuses the broadcast's own client id and port, so it addresses
                // the same place the event came from.
                IolEventReceived?.Invoke(this, SmiIolEvent.ParseBytes(message.ArgBlock, _bitConverter));
                //Response event
                SMI_Event(message.ClientId, message.PortNumber, argId);
            }
                break;
        }
    }

    /// <summary>
    /// Closes the transport layer
    /// </summary>
    public void Disconnect()
    {
        // Does nothing without a transport, and closes the transport even when this instance does
        // not own it.
        _transport?.Close();
    }

    /// <summary>
    /// Writes the process output data and the output enable flag
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public void SMI_PDOut(byte port, bool enableOutput, byte[] pdOutBytes)
    {
        if (pdOutBytes == null)
            throw new ArgumentNullException();
        // A process output block is limited to 32 bytes.
        if (pdOutBytes.Length > 32)
            throw new ArgumentOutOfRangeException();


        // The byte cast wraps, so port 255 becomes 0, the master port.
        var smiPort = (byte) (PortDeviceOffset + port);
        // Write-style call: the expected id is 0xFFF0, and the data block carries its own id.
        // 0xFFF0 is also the block RequestSmiService sends when a request has no block.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0xfff0,
            SmiPdOut.GetMessageBytes(enableOutput, pdOutBytes, _bitConverter));

        var sc = CheckResponse(response, smiPort, 0x1002);
        if (sc != 0)
            throw new SmiException(sc);
    }

    /// <summary>
    /// Reads cyclic input pd values from transceiver
    /// </summary>
    /// <exception cref="SmiException"></exception>
    public SmiPdInOut SMI_PDInOut(byte port)
    {
        SmiPdInOut result;
        var smiPort = (byte) (PortDeviceOffset + port);
        // Read-style call: the wanted block id goes in the header, and with no block given
        // RequestSmiService sends the two-byte 0xFFF0 block.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0x1003);

        var sc = CheckResponse(response, smiPort, 0xFFF0);
        if (sc == 0)
            result = SmiPdInOut.ParseBytes(response.ArgBlock, _bitConverter);
        else
            throw new SmiException(sc);
        return result;
    }

    /// <summary>
    /// SMI_PORT_STATUS returns the SMI_PORT_STATUS argument. The IO-Link mode is
    /// indicated in the Master’s port status information
    /// </summary>
    /// <exception cref="SmiException"></exception>
    public SmiPortStatus SMI_PortStatus(byte port)
    {
        SmiPortStatus result = null;
        var smiPort = (byte) (PortDeviceOffset + port);
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0x9000);

        var sc = CheckResponse(response, smiPort, 0xFFF0);
        if (sc == 0)
            result = SmiPortStatus.ParseBytes(response.ArgBlock, _bitConverter);
        else
            throw new SmiException(sc);

        return result;
    }

    /// <summary>
    /// SMI_DEVICE_WRITE implements the write service for an ISDU transfer.
    /// </summary>
    /// <exception cref="SmiException"></exception>
    public void SMI_DeviceWrite(byte port, ushort index, byte subIndex, byte[] onRequestData)
    {
        // The ISDU write goes out as a data block built from index, subindex and payload, with
        // 0xFFF0 as the expected id.
        var smiPort = (byte) (PortDeviceOffset + port);
        var response =
            _protocol.RequestSmiService(_clientId, smiPort, 0xFFF0,
                SmiOnRequestData.GetMessageBytes(index, subIndex, _bitConverter, onRequestData));

        var sc = CheckResponse(response, smiPort, 0x3000);
        if (sc != 0)
            throw new SmiException(sc);
    }

    /// <summary>
    /// SMI_DEVICE_READ implements the read service for an ISDU transfer
    /// </summary>
    /// <exception cref="SmiException"></exception>
    public SmiOnRequestData SMI_DeviceRead(byte port, ushort index, byte subIndex)
    {
        SmiOnRequestData result;
        var smiPort = (byte) (PortDeviceOffset + port);
        const ushort argId = 0x3000;
        // Reads ask for block 0x3000 and send only index and subindex, because the payload is
        // passed as null.
        var response = _protocol.RequestSmiService(_clientId, smiPort, argId, SmiOnRequestData.GetMessageBytes(
            index, subIndex, _bitConverter, null));

        var sc = CheckResponse(response, smiPort, 0x3001);
        if (sc == 0)
            result = SmiOnRequestData.ParseBytes(response.ArgBlock, _bitConverter);
        else
            throw new SmiException(sc);

        return result;
    }


    /// <summary>
    /// Confirms incoming SMI IO-Link event -> Answer code is 0xFFF0
    /// </summary>
    public void SMI_Event(byte smiClientId, byte smiPort, ushort argId)
        => _protocol.SendResponse(smiClientId, smiPort, argId, _bitConverter.GetBytes((ushort) 0xFFF0));

    public void SMI_ActivateDfuMode()
    {
        // Master command whose argument block is just the two-byte command id with no payload. The
        // DFU, interface and error-buffer commands all use this pattern.
        var response = _protocol.RequestSmiService(_clientId, PortMaster, 0xFFF0,
            _bitConverter.GetBytes((ushort) 0xBFFE));

        var sc = CheckResponse(response, PortMaster, 0xBFFE);
        if (sc != 0)
            throw new SmiException(sc);
    }

    public SmiFwInfo SMI_AppFwInfo()
    {
        SmiFwInfo result = null;
        // Read-style master service on port 0, where the reply block is handed whole to SmiFwInfo.
        var response = _protocol.RequestSmiService(_clientId, PortMaster, 0xB000);

        var sc = CheckResponse(response, PortMaster, 0xFFF0);
        if (sc == 0)
            result = SmiFwInfo.ParseBytes(response.ArgBlock, _bitConverter);
        else
            throw new SmiException(sc);

        return result;
    }

    public void SMI_ActivateInterface()
    {
        // Waits 500 ms instead of the 6000 ms default, which also limits how long the
        // transport-based constructor can block here.
        var response = _protocol.RequestSmiService(_clientId, PortMaster, 0xFFF0,
            _bitConverter.GetBytes((ushort) 0xBFFA), 500);

        var sc = CheckResponse(response, PortMaster, 0xBFFA);
        if (sc != 0)
            throw new SmiException(sc);
    }

    public void SMI_DeactivateInterface()
    {
        var response = _protocol.RequestSmiService(_clientId, PortMaster, 0xFFF0,
            _bitConverter.GetBytes((ushort) 0xBFF8), 500);

        var sc = CheckResponse(response, PortMaster, 0xBFF8);
        if (sc != 0)
            throw new SmiException(sc);
    }

    public SmiErrorBuffer? SMI_ReadErrorBufferChunk()
    {
        SmiErrorBuffer result = null;
        // Master read on port 0. Each call returns what one reply carries.
        var response = _protocol.RequestSmiService(_clientId, PortMaster, 0xBFF7);

        var sc = CheckResponse(response, PortMaster, 0xFFF0);
        if (sc == 0)
            result = SmiErrorBuffer.ParseBytes(response.ArgBlock, _bitConverter);
        else
            throw new SmiException(sc);

        return result;
    }

    public void SMI_DeleteErrorBuffer()
    {
        var response = _protocol.RequestSmiService(_clientId, PortMaster, 0xFFF0,
            _bitConverter.GetBytes((ushort) 0xBFF6));

        var sc = CheckResponse(response, PortMaster, 0xBFF6);
        if (sc != 0)
            throw new SmiException(sc);
    }


    public void SMI_PortConfiguration(byte port, SmiPortConfiguration.PortModes portMode,
        SmiPortConfiguration.IoBehavior ioBehavior,
        SmiPortConfiguration.ValidationBackup validationBackup, uint portCycleTimeUs, ushort vendorId, uint deviceIdn)
    {
        var smiPort = (byte) (PortDeviceOffset + port);
        // GetMessageBytes takes validationBackup before ioBehavior, which is the reverse of this
        // method's parameter order.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0xFFF0,
            SmiPortConfiguration.GetMessageBytes(portMode, validationBackup, ioBehavior, portCycleTimeUs, vendorId,
                deviceIdn, _bitConverter));

        var sc = CheckResponse(response, smiPort, 0x8000);
        if (sc != 0)
            throw new SmiException(sc);
    }

    /// <summary>
    /// SMI_POWER_ON_OFF
    /// </summary>
    /// <exception cref="SmiException"></exception>
    public void SMI_PortPowerOffOn(byte port, SmiPowerOnOff.PortPowerMode powerMode, ushort powerOffTime)
    {
        var smiPort = (byte) (PortDeviceOffset + port);
        // The power mode and power-off time are encoded into the block that is sent to the
        // adjusted port.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0xFFF0,
            SmiPowerOnOff.GetMessageBytes(powerMode, powerOffTime, _bitConverter));

        var sc = CheckResponse(response, smiPort, 0x7003);
        if (sc != 0)
            throw new SmiException(sc);
    }

    public void SMI_Subscribe(byte port, bool subscribe, uint serviceId)
    {
        var smiPort = (byte) (PortDeviceOffset + port);
        // The header carries port plus one, while the message body receives the caller's
        // unadjusted port.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0xFFF0,
            SmiSubscribe.GetMessageBytes(port, subscribe, serviceId, _bitConverter));

        var sc = CheckResponse(response, smiPort, 0xB002);
        if (sc != 0)
            throw new SmiException(sc);
    }

    public SmiPortConfiguration? SMI_ReadbackPortConfiguration(byte port)
    {
        SmiPortConfiguration result = null;

        var smiPort = (byte) (PortDeviceOffset + port);
        // Reads back the configuration by requesting block 0x8000, the same id used as the reply
        // id when SMI_PortConfiguration writes it.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0x8000);

        var sc = CheckResponse(response, smiPort, 0xFFF0);
        if (sc == 0)
            result = SmiPortConfiguration.ParseBytes(response.ArgBlock, _bitConverter);
        else
            throw new SmiException(sc);

        return result;
    }

    /// <exception cref="SmiException"></exception>
    public void SMI_EdskActivate(byte port, bool active, uint baudrate)
    {
        var smiPort = (byte) (PortDeviceOffset + port);
        // The active flag and baud rate travel in the block, and the request follows the usual
        // write pattern.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0xFFF0,
            SmiEdskActivate.GetMessageBytes(active, baudrate, _bitConverter));

        var sc = CheckResponse(response, smiPort, 0xBFFB);
        if (sc != 0)
            throw new SmiException(sc);
    }

    /// <summary>
    /// Activates the EDSK initialization sequence on the corresponding sensor IO-Link System Management Interface
    /// </summary>
    /// <exception cref="SmiException"></exception>
    public byte[] SMI_EdskInitSeq(byte port, ushort powerOffTime, ushort exclamationMarkPackets,
        byte startPause, byte packetPause, ushort responseWaitTime)
    {
        byte[] result = null;
        var smiPort = (byte) (PortDeviceOffset + port);
        // The init-sequence timing values are packed into one block, while the host still waits
        // the 6000 ms default.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0xFFF0,
            SmiEdskInitSeq.GetMessageBytes(powerOffTime, exclamationMarkPackets, startPause, packetPause,
                responseWaitTime, _bitConverter));
        var sc = CheckResponse(response, smiPort, 0xBFFC);
        if (sc == 0)
            result = response.ArgBlock.Skip(2).ToArray();
        else
            throw new SmiException(sc);
        return result;
    }

    /// <summary>
    ///     Sends command, sends data and initiate reading with header following the command from sensor IO-LinkSystem
    ///     Management Interface.
    /// </summary>
    /// <exception cref="SmiException"></exception>
    public byte[] SMI_EdskWrite(byte port, byte[] dataBytes, uint timeOut = 5000,
        SmiEdskWrite.MessageType mType = SmiEdskWrite.MessageType.Standard)
    {
        byte[] result = null;
        var smiPort = (byte) (PortDeviceOffset + port);
        // timeOut only goes into the message body. The host-side wait stays at RequestSmiService's
        // 6000 ms default whatever value is passed.
        var response = _protocol.RequestSmiService(_clientId, smiPort, 0xFFF0,
            SmiEdskWrite.GetMessageBytes(timeOut, dataBytes, mType, _bitConverter));

        var sc = CheckResponse(response, smiPort, 0xBFFD);
        if (sc == 0)
            result = response.ArgBlock.Skip(2).ToArray();
        else
            throw new SmiException(sc);
        return result;
    }

    public void Dispose()
    {
        // Stops broadcast dispatch first. The protocol itself is not disposed here.
        _protocol.BroadcastPacketReceived -= BroadcastPacketReceived;
        if (_ownsTransport)
            _transport?.Close();
    }

    /// <summary>
    /// Returns 0xFFFF when there is no reply, the status word when the block id is 0xFFFF, and 0
    /// otherwise. The port and argId parameters are not compared with the reply. The status is
    /// built high byte first from offsets 4 and 5 whatever the converter, so a block FF FF 00 00 80
    /// 11 gives 0x8011. A 0xFFFF block shorter than six bytes throws while indexing.
    /// </summary>
    private ushort CheckResponse(SmiResponse response, byte port,
        ushort argId)
    {
        //no response at all
        ushort result = 0xFFFF;

        if (response is {ArgBlock: { }})
        {
            var responseId = _bitConverter.ToUInt16(response.ArgBlock, 0);

            if (responseId == 0xFFFF)
                result = (ushort) (256 * response.ArgBlock[4] + response.ArgBlock[5]);
            else
                result = 0;
        }

        return result;
    }
}
