using Ralrarex.Common.Flex.Protocol.DataLink.ConfigBus;
using Ralrarex.Common.Flex.Protocol.DataLink.FlexCom;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace Ralrarex.Common.Flex.Protocol.Application.ConfigBus;

/// <summary>
/// The class which represents all available commands and handles the responses from the Flex+M device.
/// The interface of this class is the same as of the FlexCom.dll. 
/// Note that the FrameReceived-event which is defined in the FlexCom.dll is not supported anymore and will never be raised if using FlexMController directly.
/// </summary>
public class ConfigBusApplicationLayer : IConfigBusApplicationLayer
{
    /// <summary>
    /// A single zero byte in reply is taken as a positive acknowledgement.
    /// </summary>
    private const byte Ack = 0x00;
    private const byte GeneralCommandSet = 0xFE;

    // APP Connect is flaky
    private const int MaxRetryCount = 10;
    /// <summary>
    /// After the connect attempts, the method always pauses 1.5 s, whether or not they succeeded.
    /// </summary>
    private const int WaitAfterConnectInMs = 1500;
    private const int RequiredAckCounter = 3;

    private readonly IConfigBusDataLink _dataLink;
    /// <summary>
    /// This sleep runs before each ExecuteRequest send to keep consecutive frames apart.
    /// TransmitPackage does not use it.
    /// </summary>
    private readonly int _requestGapMilliseconds;
    
    private readonly object _lock = new();
    private bool _errorReceived;
    private int? _transferTimeoutMs;
    private bool _connecting;
    private readonly AutoResetEvent _resetEvent = new(false);
    private readonly Stopwatch _stopwatch = new();

    // Only used within synchronized block.
    private byte[]? _response;

    /// <summary>
    /// Instantiates the FlexMController whereby the data link is configured to communicate based on the request-response pattern.
    /// </summary>
    /// <param name="dataLink"></param>
    public ConfigBusApplicationLayer(IConfigBusDataLink dataLink, int requestGapMilliseconds = 5)
    {
        _dataLink = dataLink;
        _requestGapMilliseconds = requestGapMilliseconds;
        _dataLink.FrameReceived += DataLink_FrameReceived;
    }

    public void SetTransferTimeout(TimeSpan timeout)
    {
        _transferTimeoutMs = (int)timeout.TotalMilliseconds;
    }

    /// <summary>
    /// Connects with the transfer timeout, which applies to the connect's requests only.
    /// </summary>
    public bool Connect(CancellationToken cancellationToken)
    {
        _connecting = true;
        try
        {
            return !cancellationToken.IsCancellationRequested && Connect();
        }
        finally
        {
            _connecting = false;
        }
    }

    public void Disconnect()
    {
        ExecuteRequestWithResponseCode(GeneralCommandSet, 0x00);
    }

    /// <summary>
    /// This method sends nothing to the device.
    /// </summary>
    public void FactoryReset()
    {
    }

    public byte[] GetSoftwareVersion()
    {
        return ExecuteRequestWithResponseData(GeneralCommandSet, 0x05);
    }

    public byte[] GetHardwareVersion()
    {
        return ExecuteRequestWithResponseData(GeneralCommandSet, 0x06);
    }

    public byte[] GetSerialNumber()
    {
        return ExecuteRequestWithResponseData(GeneralCommandSet, 0x07);
    }

    public byte[] GetProductType()
    {
        return ExecuteRequestWithResponseData(GeneralCommandSet, 0x08);
    }

    public byte[] ReadSlot(int slotIndex, ushort count)
    {
        // slotIndex and count are cut to their low byte.
        List<byte> rawData = [GeneralCommandSet, 0x15, (byte) slotIndex, (byte) count];
        return ExecuteRequest(rawData.ToArray());
    }

    public bool WriteSlot(int slotIndex, ushort count, byte[] data)
    {
        List<byte> rawData = [(byte) slotIndex, (byte) count];
        rawData.AddRange(data);
        return ExecuteRequestWithResponseCode(GeneralCommandSet, 0x14, rawData.ToArray());
    }

    /// <summary>
    /// Releases all underlying resources.
    /// </summary>
    public void Dispose()
    {
        _dataLink.FrameReceived -= DataLink_FrameReceived;
    }

    public bool EnterBootloader()
    {
        // Default bootloader timeout is 3 s
        var result = ExecuteRequestWithResponseData(0xFF, 0x01);
        if (result != null && result.Length > 0 && result[0] == Ack)
        {
            return true;
        }
        return false;
    }

    /// <returns>Response with one byte, which indicates if the firmware is newer than the one applied already.</returns>
    /// <exception cref="TimeoutException">Thrown when no response is received before the timeout expires.</exception>
    public byte[] InitiateBootloaderState(byte[] firmwareHeader)
    {
        return ExecuteRequestWithResponseData(0xFF, 0x01, firmwareHeader);
    }

    /// <param name="transmitToBootloader">True = bootloader, False = app</param>
    public bool TransmitPackage(byte[] packageData, bool transmitToBootloader = true)
    {
        bool ackReceived = false;
        
        lock (_lock)
        {
            _response = null;

            if (transmitToBootloader)
            {
                _dataLink.TransmitToBootloader(packageData);
            }
            else
            {
                _dataLink.TransmitToApp(packageData);
            }
            
            _stopwatch.Restart();

            // This polls _response rather than waiting on the reset event. As a result the event
            // stays set after the ACK arrives, and the next ExecuteRequest clears it before
            // sending.
            while (_stopwatch.ElapsedMilliseconds < 1000)
            {
                if (_response is [Ack])
                {
                    ackReceived = true;
                    break;
                }
                Thread.Sleep(10);
            }
        }

        return ackReceived;
    }

    public bool WriteRam(uint address, byte[] data)
    {
        // The address is cut to its low byte, and the length byte assumes that data holds no more
        // than 255 bytes.
        List<byte> rawData = [(byte) address, (byte) data.Length];
        rawData.AddRange(data);
        return ExecuteRequestWithResponseCode(GeneralCommandSet, 0x12, rawData.ToArray());
    }

    public bool WriteFlash(uint address, byte[] data)
    {
        List<byte> rawData = [(byte) address, (byte) data.Length];
        rawData.AddRange(data);
        return ExecuteRequestWithResponseCode(GeneralCommandSet, 0x10, rawData.ToArray());
    }

    public byte[] ReadRam(uint address, byte count)
    {
        List<byte> rawData = [GeneralCommandSet, 0x13, (byte) address, count];
        return ExecuteRequest(rawData.ToArray());
    }

    public byte[] ReadFlash(uint address, byte count)
    {
        // ReadFlash sends the address as three ASCII digits, whereas ReadRam sends a single raw
        // byte.
        string convertedAddress = address.ToString("D3");

        var addressAsciiBytes = Encoding.ASCII.GetBytes(convertedAddress);
        
        List<byte> commandBytes = [GeneralCommandSet, 0x11];

        commandBytes.AddRange(addressAsciiBytes);
        commandBytes.Add(count);
        
        return ExecuteRequest(commandBytes.ToArray());
    }

    public byte[] SendCustomCommand(byte command, byte commandId, params byte[] parameters)
    {
        return ExecuteRequestWithResponseData(command, commandId, parameters ?? []);
    }
    
    /// <returns>True if connect successful.</returns>
    public bool Connect(int protocolVersion = 1, int timeout = 0)
    {
        var ackCounter = 0;
        
        // Connect succeeds only after three consecutive ACKs, within at most ten attempts. Any
        // other reply resets the counter. A timeout is ignored and leaves the counter as it is.
        for (var i = 0; i < MaxRetryCount && ackCounter < RequiredAckCounter; i++)
        {
            try
            {
                // protocolVersion is sent as a single byte. The timeout parameter is not used.
                var response = ExecuteRequestWithResponseData(0xFF, 0xFE, (byte) protocolVersion);

                if (response is [Ack])
                {
                    ackCounter++;
                }
                else
                {
                    ackCounter = 0;
                }
            }
            catch
            {
                // Ignore
            }
        }

        Thread.Sleep(WaitAfterConnectInMs);

        return ackCounter >= RequiredAckCounter;
    }

    /// <param name="commandId">Only needed for Data Collect commands (for Configurator the bus command id, for Prime the command id)</param>
    /// <param name="command">Only needed for Data Collect commands</param>
    public byte[] GetMeasurementValue(int commandId, byte command)
    {
        return SendCustomCommand(command, (byte)commandId);    
    }
    
    private bool ExecuteRequestWithResponseCode(byte commandSet, byte command, params byte[] data)
    {
        List<byte> bytes = [commandSet, command, ..data];

        // The response codes use a shorter 500 ms timeout.
        var response = ExecuteRequest(bytes.ToArray(), 500);
        
        return response is [Ack];
    }

    private byte[] ExecuteRequestWithResponseData(byte commandSet, byte command, params byte[] data)
    {
        List<byte> bytes = [commandSet, command, ..data];
        
        var resultBytes = ExecuteRequest(bytes.ToArray(), 500);
        return resultBytes.ToArray();
    }
    
    /// <summary>
    /// Restricted access until response is received, because only one request at same time is supported.
    /// </summary>
    /// <returns>The received response.</returns>
    /// <exception cref="TimeoutException">Thrown when no response is received before the timeout expires.</exception>
    private byte[] ExecuteRequest(byte[] request, int requestTimeoutMs = 1000)
    {
        if (_connecting && _transferTimeoutMs is { } transferTimeoutMs)
        {
            requestTimeoutMs = transferTimeoutMs;
        }

        lock (_lock)
        {
            _response = null;
            
            if (_requestGapMilliseconds != 0)
            {
                Thread.Sleep(_requestGapMilliseconds);
            }

            _resetEvent.Reset();
            _dataLink.TransmitToApp(request);

            _stopwatch.Restart();

            if (_resetEvent.WaitOne(requestTimeoutMs) && _response != null)
            {
                // An error frame throws only when it also carries data. A null payload is reported
                // as a timeout instead.
                if (_errorReceived)
                {
                    _errorReceived = false;
                    throw new InvalidOperationException("Error frame received.");
                }
                
                var result = _response;
                _response = null;
                return result;
            }

            throw new TimeoutException($"Timeout after {requestTimeoutMs} ms");
        }
    }
    
    private void DataLink_FrameReceived(object? sender, FrameReceivedEventArgs e)
    {
        // The flag stays set until an ExecuteRequest reads it, because the handler overwrites it
        // on every frame.
        _errorReceived = e.ErrorReceived;
        _response = e.Data;
        
        _resetEvent.Set();
    }
}
