/*
 * Drives an SMI master through an ISmiProtocol, turning each SMI_ call into one request and one
 * checked reply. Every SMI_ method except SMI_Event sends a request with client id 1 and a port
 * address, which is 0 for the master itself and port + 1 for a device port. It passes the reply to
 * CheckResponse and throws SmiException when the returned code is not zero, and reads then parse
 * the reply's arg block with a matching Smi* parser. Broadcast packets from the protocol become
 * PdInValuesReceived and IolEventReceived events, and event packets are acknowledged back to the
 * master. Create marks the transport it opens as owned, so Dispose closes it.
 */
using System;
using Ralrarex.Common.Logging;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class Smi : IDisposable, ISmi
    {
        /// <summary>
        /// Port address 0 targets the master itself; the firmware info, interface, error buffer and
        /// DFU services use it.
        /// </summary>
        private const byte PortMaster = 0;
        /// <summary>
        /// Added to the caller's device port: port 0 becomes address 1 and port 3 becomes 4, while
        /// port 255 wraps to 0 in the byte cast, which is the master address.
        /// </summary>
        private const int PortDeviceOffset = 1;

        private static readonly ILogger Logger = Logger<Smi>.Create();

        private readonly ISmiProtocol _protocol;
        private readonly ITransport _transport;
        /// <summary>
        /// Set only by Create, and read by Dispose to decide whether to close the transport.
        /// </summary>
        private bool _ownsTransport;

        /// <summary>
        /// Raised from the broadcast handler for device and port event blocks, before the event is
        /// acknowledged to the master.
        /// </summary>
        public event EventHandler<SmiIolEvent> IolEventReceived;
        public event EventHandler<SmiPdIn> PdInValuesReceived;

        /// <summary>
        /// Opens the transport before constructing, so the constructor skips its own Open and goes
        /// straight to activating the interface; a failing Open throws here and no Smi is built.
        /// </summary>
        public static Smi Create(string comport)
        {
            var communicator = new Transport(comport);
            communicator.Open();
            var smi = new Smi(communicator);
            smi._ownsTransport = true;
            return smi;
        }

        /// <summary>
        /// Sent with every request and compared by CheckResponse against the client id in each
        /// reply; a mismatch is only logged.
        /// </summary>
        private readonly byte _clientId = 1;

        public Smi(ITransport transport)
        {
            _transport = transport;
            _protocol = new SmiProtocol(_transport);
            // The transport is opened only if it is closed, so one handed in already open is used
            // as it is.
            if (!_transport.IsOpen)
            {
                _transport.Open();
            }
            // Activation errors, including an SmiException from a refused activation, are
            // swallowed so construction succeeds even when the master does not answer;
            // SMI_ActivateInterface can be called again later.
            try
            {
                SMI_ActivateInterface();
            }
            catch
            {
                // ignored
            }
            // The handler is subscribed after activation, so broadcasts that arrive during the
            // activation request are not handled by this instance.
            _protocol.BroadcastPacketReceived += BroadcastPacketReceived;
        }

        /// <summary>
        /// No transport is stored and the interface is not activated, so Disconnect does nothing
        /// and Dispose only detaches the handler.
        /// </summary>
        public Smi(ISmiProtocol protocol)
        {
            _protocol = protocol;
            _protocol.BroadcastPacketReceived += BroadcastPacketReceived;
        }

        /// <summary>
        /// Dispatches on the first two bytes of the arg block, read by BitConverter in the
        /// machine's byte order; blocks shorter than two bytes and unknown ids are dropped.
        /// </summary>
        private void BroadcastPacketReceived(object sender, SmiResponse message)
        {
            if (message.ArgBlock == null || message.ArgBlock.Length < 2)
            {
                return;
            }

            var argBlockId = BitConverter.ToUInt16(message.ArgBlock, 0);
            switch (argBlockId)
            {
                case SmiArgIds.PdInArgId:
                    // A block shorter than four bytes makes SmiPdIn.ParseBytes throw, and that
                    // exception leaves this handler.
                    PdInValuesReceived?.Invoke(this, SmiPdIn.ParseBytes(message.ArgBlock));
                    break;
                case SmiArgIds.DeviceEventArgId:
                case SmiArgIds.PortEventArgId:
                    // SmiIolEvent.ParseBytes needs exactly five bytes; a block of any other length
                    // throws here, before the acknowledgement below is sent.
                    IolEventReceived?.Invoke(this, SmiIolEvent.ParseBytes(message.ArgBlock));
                    // Acknowledges the event by echoing the packet's client id, port and block id
                    // back to the master.
                    SMI_Event(message.ClientId, message.PortNumber, argBlockId);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the stored transport whether or not Create opened it; the broadcast handler stays
        /// attached.
        /// </summary>
        public void Disconnect()
        {
            _transport?.Close();
        }

        /// <summary>
        /// Null data throws ArgumentNullException and more than 32 bytes throws
        /// ArgumentOutOfRangeException, both before anything is sent.
        /// </summary>
        public void SMI_PDOut(byte port, bool enableOutput, byte[] pdOutBytes)
        {
            if (pdOutBytes == null)
            {
                throw new ArgumentNullException();
            }
            // check if out of range
            if (pdOutBytes.Length > 32)
            {
                throw new ArgumentOutOfRangeException();
            }

            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.VoidArgId,
                SmiPdOut.GetMessageBytes( enableOutput, pdOutBytes)
            );

            // For writes the request names VoidArgId and the payload carries the real block, and
            // the reply is expected to reference the written block, here PdOutArgId.
            var errorCode = CheckResponse(response, portAddress, SmiArgIds.PdOutArgId);

            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        /// <summary>
        /// Reads such as this one request the block id itself with no payload and expect the reply
        /// to reference VoidArgId.
        /// </summary>
        public SmiPdInOut SMI_PDInOut(byte port)
        {
            SmiPdInOut data;
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.PdInOutArgId
            );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.VoidArgId);
            if (errorCode == SmiError.NoError)
            {
                data = SmiPdInOut.ParseBytes(response.ArgBlock);
            }
            else
            {
                throw new SmiException(errorCode);
            }

            return data;
        }

        public SmiPortStatus SMI_PortStatus(byte port)
        {
            SmiPortStatus data = null;
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.PortStatusArgId
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.VoidArgId);
            if (errorCode == SmiError.NoError)
            {
                data = SmiPortStatus.ParseBytes(response.ArgBlock);
            }
            else
            {
                throw new SmiException(errorCode);
            }

            return data;
        }

        /// <summary>
        /// The data array is passed on, so GetMessageBytes builds an OnRequestDataArgId block; a
        /// null array would produce a read block instead.
        /// </summary>
        public void SMI_DeviceWrite(byte port, ushort index, byte subIndex, byte[] onRequestData)
        {
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.VoidArgId,
                SmiOnRequestData.GetMessageBytes(index, subIndex, onRequestData)
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.OnRequestDataArgId);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        /// <summary>
        /// Unlike the other reads, this one sends a payload: GetMessageBytes without data builds an
        /// OnRequestDataReadArgId block with the index and subindex, and the reply must reference
        /// that id.
        /// </summary>
        public SmiOnRequestData SMI_DeviceRead(byte port, ushort index, byte subIndex)
        {
            SmiOnRequestData data;
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.OnRequestDataArgId,
                SmiOnRequestData.GetMessageBytes(index, subIndex)
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.OnRequestDataReadArgId);

            if (errorCode == SmiError.NoError)
            {
                data = SmiOnRequestData.ParseBytes(response.ArgBlock);
            }
            else
            {
                throw new SmiException(errorCode);
            }
            return data;
        }

        /// <summary>
        /// Sends a reply rather than a request, so no response is checked; the body is VoidArgId as
        /// two bytes in the machine's byte order.
        /// </summary>
        public void SMI_Event(byte smiClientId, byte smiPort, ushort argId)
        {
            _protocol.SendResponse(
                smiClientId,
                smiPort,
                argId,
                BitConverter.GetBytes(SmiArgIds.VoidArgId)
            );
        }

        /// <summary>
        /// Handled like any write to the master port: the payload is just the DfuMode id, and the
        /// reply is expected to reference it.
        /// </summary>
        public void SMI_ActivateDfuMode()
        {
            var response = _protocol.RequestSmiService(
                _clientId,
                PortMaster,
                SmiArgIds.VoidArgId,
                BitConverter.GetBytes(SmiArgIds.DfuMode)
                );

            var errorCode = CheckResponse(response, PortMaster, SmiArgIds.DfuMode);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        /// <summary>
        /// SmiFwInfo.ParseBytes needs at least 130 bytes in the reply, or it throws.
        /// </summary>
        public SmiFwInfo SMI_AppFwInfo()
        {
            SmiFwInfo info = null;
            var response = _protocol.RequestSmiService(
                _clientId,
                PortMaster,
                SmiArgIds.AppFwInfo
                );

            var errorCode = CheckResponse(response, PortMaster, SmiArgIds.VoidArgId);
            if (errorCode == SmiError.NoError)
            {
                info = SmiFwInfo.ParseBytes(response.ArgBlock);
            }
            else
            {
                throw new SmiException(errorCode);
            }

            return info;
        }

        /// <summary>
        /// Passes 500 as an extra last argument to RequestSmiService, which only this call and
        /// SMI_DeactivateInterface do.
        /// </summary>
        public void SMI_ActivateInterface()
        {
            var response = _protocol.RequestSmiService(
                _clientId,
                PortMaster,
                SmiArgIds.VoidArgId,
                BitConverter.GetBytes(SmiArgIds.ActiveInterface),
                500
                );

            var errorCode = CheckResponse(response, PortMaster, SmiArgIds.ActiveInterface);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        public void SMI_DeactivateInterface()
        {
            var response = _protocol.RequestSmiService(
                _clientId,
                PortMaster,
                SmiArgIds.VoidArgId,
                BitConverter.GetBytes(SmiArgIds.DeactiveSmiInterface),
                500
            );

            var errorCode = CheckResponse(response, PortMaster, SmiArgIds.DeactiveSmiInterface);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        /// <summary>
        /// Each call returns one parsed chunk, and the chunk carries the BytesLeftToRead value from
        /// the reply.
        /// </summary>
        public SmiErrorBuffer SMI_ReadErrorBufferChunk()
        {
            SmiErrorBuffer smiErrorBuffer = null;
            var response = _protocol.RequestSmiService(
                _clientId,
                PortMaster,
                SmiArgIds.ReadErrorBuffer
                );

            var errorCode = CheckResponse(response, PortMaster, SmiArgIds.VoidArgId);
            if (errorCode == SmiError.NoError)
            {
                smiErrorBuffer = SmiErrorBuffer.ParseBytes(response.ArgBlock);
            }
            else
            {
                throw new SmiException(errorCode);
            }

            return smiErrorBuffer;
        }

        public void SMI_DeleteErrorBuffer()
        {
            var response = _protocol.RequestSmiService(
                _clientId,
                PortMaster,
                SmiArgIds.VoidArgId,
                BitConverter.GetBytes(SmiArgIds.DeleteErrorBuffer)
                );

            var errorCode = CheckResponse(response, PortMaster, SmiArgIds.DeleteErrorBuffer);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        public void SMI_PortPowerOffOn(byte port, SmiPowerOnOff.PortPowerMode powerMode, ushort powerOffTime)
        {
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.VoidArgId,
                SmiPowerOnOff.GetMessageBytes(powerMode, powerOffTime)
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.PortPowerArgId);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        /// <summary>
        /// The device port goes into the address as port + 1 and is also passed unshifted to
        /// SmiSubscribe.GetMessageBytes.
        /// </summary>
        public void SMI_Subscribe(byte port, bool subscribe, uint serviceId)
        {
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.VoidArgId,
                SmiSubscribe.GetMessageBytes(port, subscribe, serviceId)
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.Subscribe);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        public void SMI_EdskActivate(byte port, bool active, uint baudrate)
        {
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.VoidArgId,
                SmiEdskActivate.GetMessageBytes(active, baudrate)
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.EdskMode);
            if (errorCode != SmiError.NoError)
            {
                throw new SmiException(errorCode);
            }
        }

        public byte[] SMI_EdskInitSeq(
            byte port,
            ushort powerOffTime,
            ushort exclamationMarkPackets,
            byte startPause,
            byte packetPause,
            ushort responseWaitTime
            )
        {
            byte[] recvDataBytes = null;
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.VoidArgId,
                SmiEdskInitSeq.GetMessageBytes(powerOffTime, exclamationMarkPackets, startPause, packetPause, responseWaitTime)
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.EdskInitSeq);
            if (errorCode == SmiError.NoError)
            {
                // CheckResponse has already read two bytes, so this range is valid; the two-byte
                // block id is dropped and a two-byte block yields an empty array.
                recvDataBytes = response.ArgBlock[2..];
            }
            else
            {
                throw new SmiException(errorCode);
            }

            return recvDataBytes;
        }

        /// <summary>
        /// The payload built by SmiEdskWrite carries timeOut and mType, whose defaults are 5000 and
        /// Standard.
        /// </summary>
        public byte[] SMI_EdskWrite(
            byte port,
            byte[] dataBytes,
            uint timeOut = 5000,
            SmiEdskWrite.MessageType mType = SmiEdskWrite.MessageType.Standard
            )
        {
            byte[] recvDataBytes = null;
            byte portAddress = (byte)(PortDeviceOffset + port);
            var response = _protocol.RequestSmiService(
                _clientId,
                portAddress,
                SmiArgIds.VoidArgId,
                SmiEdskWrite.GetMessageBytes(timeOut, dataBytes, mType)
                );

            var errorCode = CheckResponse(response, portAddress, SmiArgIds.EdskWrite);
            if (errorCode == SmiError.NoError)
            {
                // As in SMI_EdskInitSeq, everything after the block id is returned.
                recvDataBytes = response.ArgBlock[2..];
            }
            else
            {
                throw new SmiException(errorCode);
            }

            return recvDataBytes;
        }

        /// <summary>
        /// Detaches the broadcast handler and closes the transport that Create opened; a transport
        /// passed in stays open until Disconnect is called.
        /// </summary>
        public void Dispose()
        {
            // Detaching first keeps later broadcasts from reaching this instance.
            _protocol.BroadcastPacketReceived -= BroadcastPacketReceived;
            if (_ownsTransport)
                _transport?.Close();
        }

        /// <summary>
        /// Returns 0 for a normal reply and the job error code for an error reply. It returns
        /// 0xFFFF when there is no response or no arg block, so callers throw SmiException(0xFFFF)
        /// in that case. Mismatched block id, client id or port are logged but do not change the
        /// result.
        /// </summary>
        private ushort CheckResponse(SmiResponse response, byte port, ushort argId)
        {
            ushort errorCode = 0xFFFF;
            if (response?.ArgBlock != null)
            {
                if (response.RefArgBlockId != argId)
                {
                    Logger.Error($"RefArgBlockId {response.RefArgBlockId} does not match the expected {argId}");
                }
                if (response.ClientId != _clientId)
                {
                    Logger.Error($"ClientId {response.ClientId} does not match the expected {_clientId}");
                }
                if (response.PortNumber != port)
                {
                    Logger.Error($"PortNumber {response.PortNumber} does not match the expected {port}");
                }

                // An error reply starts with JobErrorArgId and needs at least six bytes; any other
                // block needs at least two for this read.
                if (BitConverter.ToUInt16(response.ArgBlock, 0) == SmiArgIds.JobErrorArgId)
                {
                    // The code is read big-endian from bytes 4 and 5: bytes 0x40 0x04 give 0x4004,
                    // which is SmiError.ServiceNotSupported.
                    errorCode = (ushort)((response.ArgBlock[4] << 8) + response.ArgBlock[5]);
                }
                else
                {
                    errorCode = 0;
                }
            }
            return errorCode;
        }
    }
}
