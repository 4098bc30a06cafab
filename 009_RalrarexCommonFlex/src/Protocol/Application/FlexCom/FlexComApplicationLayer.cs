using Ralrarex.Common.Flex.Protocol.DataLink.FlexCom;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Ralrarex.Common.Flex.Protocol.Application.FlexCom;

/// <summary>
/// The class which represents all available commands and handles the responses from the Flex device.
/// The interface of this class is the same as of the FlexCom.dll. 
/// Note that the FrameReceived-event which is defined in the FlexCom.dll is not supported anymore and will never be raised if using FlexComController directly.
/// </summary>
public class FlexComApplicationLayer : IFlexComApplicationLayer
{
    /// <summary>
    /// This address range is used for methods DC (Data Collection) and Measure.
    /// </summary>
    private static readonly ushort[] MeasureDataArrayAddress = [0x00A0, 0x0120];

    private readonly IFlexComDataLink _dataLink;
    
    /// <summary>
    /// All requests share this lock, so only one request is on the wire at a time and each reply is
    /// matched to the request that was sent last.
    /// </summary>
    private readonly object _lock = new();
    /// <summary>
    /// The frame handler sets this event and ExecuteRequest waits on it. Being auto-reset, each Set
    /// releases exactly one wait.
    /// </summary>
    private readonly AutoResetEvent _resetEvent = new(false);
    
    /// <summary>
    /// Only used within synchronized block.
    /// </summary>
    private byte[]? _response;

    /// <summary>
    /// Instantiates the FlexComController whereby the data link is configured to communicate based on the request-response pattern.
    /// </summary>
    /// <param name="dataLink"></param>
    public FlexComApplicationLayer(IFlexComDataLink dataLink)
    {
        _dataLink = dataLink;
        // The handler stays subscribed until Dispose. Every frame that arrives overwrites
        // _response, including frames that come when no request is waiting.
        _dataLink.FrameReceived += DataLink_FrameReceived;
    }

    /// <summary>
    /// Releases all underlying resources.
    /// </summary>
    public void Dispose()
    {
        _dataLink.FrameReceived -= DataLink_FrameReceived;
    }

    /// <summary>
    /// protocolVersion is accepted but not used here. Any failure, including a timeout, is reported
    /// as false rather than thrown.
    /// </summary>
    public bool Connect(int protocolVersion = 0, int timeout = 1000)
    {
        try
        {
            // Connect is supported in bootloader and app. E.g. used to connect and upload new app after recovery of FlexoM 2 (+GM) with corrupted app.
            ExecuteRequest(new byte[]{0xAA}, timeout, addTerminator: false); // needs same timeout as waiting for bootloader ack.

            return true;
        }
        catch
        {
            // Ignore
        }

        return false;
    }

    public bool StartBootloader()
    {
        try
        {
            // The outcome of this request is ignored, and the method always returns true. The
            // bootloader may never answer this request.
            ExecuteRequest(new byte[] { 0xBB }, requestTimeoutMs: 2000, addTerminator: false);
        }
        catch
        {
            //Ignore
        }
        return true;
    }

    public bool InitiateDownload()
    {
        // Wait until bootloader responds.
        ExecuteRequest([0x47, 0x4F], requestTimeoutMs: 2000, addTerminator: false);
        
        return true;
    }

    public bool TransmitPackage(byte[] packageData)
    {
        try
        {
            // A timeout or any other failure while sending the package turns into false.
            ExecuteRequest(packageData, requestTimeoutMs: 2000, addTerminator: false);
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <returns>Length of data based on the <paramref name="bytesToRead"/>. If <paramref name="bytesToRead"/> is not power of 2 then it is rounded up to nearest power of 2. Only one exception for the address range (<see cref="MeasureDataArrayAddress"/>)</returns>
    public byte[] DataCollect_DC(byte bytesToRead, byte addressSpace, ushort address)
    {
        // The address travels as ASCII digits in the other commands, so only values from 0 to 999
        // fit.
        if (address >= 1000)
        {
            throw new ArgumentOutOfRangeException(nameof(address),
                        $"FlexCom address should not be greater or equal than 1000");
        }

        // A termination byte is expected unless more than 32 bytes are read from a
        // MeasureDataArrayAddress.
        var useTerminationByte = IsTerminationByteRequired(bytesToRead, address);
        
        // This check only fires when more than 32 bytes are read from an address outside
        // MeasureDataArrayAddress.
        if (useTerminationByte && bytesToRead > 32)
        {
            throw new ArgumentOutOfRangeException(nameof(bytesToRead));
        }
        
        // NearestPowerOf2 returns the exponent, not the power. For example, 8 gives 3 and 9 gives
        // 4, so the length code sent is log2, rounded up.
        var convertedBytesToRead = (byte) FlexComHelpers.NearestPowerOf2(bytesToRead);

        if (MeasureDataArrayAddress.Contains(address))
        {
            // Reads from the measure array always request code 7 (128 bytes), whatever length was
            // asked for.
            convertedBytesToRead = 7;
        }

        List<byte> commandBytes = [0x64, 0x63, convertedBytesToRead];

        var fullAddress = FlexComHelpers.CalculateFullAddress(addressSpace, address);
        // BitConverter follows the host byte order, which is little-endian on the usual .NET
        // platforms. The low address byte goes out first.
        commandBytes.AddRange(BitConverter.GetBytes(fullAddress));
        
        return ExecuteRequest(commandBytes.ToArray(), 
            isDataCollect: true,
            checkTerminationByte: useTerminationByte)
            .Take(bytesToRead)
            .ToArray();
    }

    public byte[] WriteFlash_A1(ushort address, byte[] data)
    {
        if (address >= 1000)
        {
            throw new ArgumentOutOfRangeException(nameof(address),
                        $"FlexCom address should not be greater or equal than 1000");
        }

        List<byte> commandBytes = [0x61, 0x31];
        commandBytes.AddRange(BuildWriteRequest(address, data));

        return ExecuteRequest(commandBytes.ToArray());
    }

    public byte[] ReadFlash_A2(ushort address)
    {
        if (address >= 1000)
        {
            throw new ArgumentOutOfRangeException(nameof(address),
                        $"FlexCom address should not be greater or equal than 1000");
        }

        string convertedAddress = address.ToString("D3");

        var addressAsciiBytes = Encoding.ASCII.GetBytes(convertedAddress);

        List<byte> commandBytes = [0x61, 0x32];
        commandBytes.AddRange(addressAsciiBytes);
        
        var response = ExecuteRequest(commandBytes.ToArray());

        // A reply that parses as a ushort in ASCII is returned as its two BitConverter bytes. Any
        // other reply is passed through raw.
        if (ushort.TryParse(Encoding.ASCII.GetString(response), out var result))
        {
            return BitConverter.GetBytes(result);
        }
        
        return response;
    }

    public byte[] ReadRam_A8(ushort address)
    {
        if (address >= 1000)
        {
            throw new ArgumentOutOfRangeException(nameof(address),
                        $"FlexCom address should not be greater or equal than 1000");
        }

        string convertedAddress = address.ToString("D3");

        var addressAsciiBytes = Encoding.ASCII.GetBytes(convertedAddress);

        List<byte> commandBytes = [0x61, 0x38];
        commandBytes.AddRange(addressAsciiBytes);
        
        var response = ExecuteRequest(commandBytes.ToArray());
        
        // Unlike ReadFlash_A2, a reply that is not numeric throws a FormatException here.
        return BitConverter.GetBytes(ushort.Parse(Encoding.ASCII.GetString(response)));
    }

    public byte[] WriteRam_A7(ushort address, byte[] data)
    {
        if (address >= 1000)
        {
            throw new ArgumentOutOfRangeException(nameof(address),
                        $"FlexCom address should not be greater or equal than 1000");
        }

        List<byte> commandBytes = [0x61, 0x37];
        commandBytes.AddRange(BuildWriteRequest(address, data));

        return ExecuteRequest(commandBytes.ToArray());
    }

    public byte[] Measure_A9()
    {
        List<byte> commandBytes = [0x61, 0x39];

        return ExecuteRequest(commandBytes.ToArray());
    }

    public byte[] EnableRelayLicense()
    {
        List<byte> commandBytes = [0x4C, 0x49, 0x43, 0x30, 0x30, 0x45];

        // A longer 3000 ms timeout gives the device time to answer while its flash is busy.
        return ExecuteRequest(commandBytes.ToArray(), requestTimeoutMs: 3000); // Firmware could react late if flash is busy (WhistlerII)
    }

    public byte[] DisableRelayLicense()
    {
        List<byte> commandBytes = [0x4C, 0x49, 0x43, 0x30, 0x30, 0x44];

        return ExecuteRequest(commandBytes.ToArray(), requestTimeoutMs: 3000); // Firmware could react late if flash is busy (WhistlerII)
    }

    /// <summary>
    /// commandId and commandParameter are sent back to back as ASCII, with no separator between
    /// them.
    /// </summary>
    public byte[] SendCustomCommand(string commandId, string? commandParameter = null)
    {
        var commandBytes = Encoding.ASCII.GetBytes(commandId);

        List<byte> result = [];
        result.AddRange(commandBytes);

        if (commandParameter != null)
        {
            var parameterBytes = Encoding.ASCII.GetBytes(commandParameter);
            result.AddRange(parameterBytes);
        }
        
        return ExecuteRequest(result.ToArray(), requestTimeoutMs: 3000); // Timeout longer required for some commands (e.g. Calibration Passwords)
    }

    public byte[] CommCheck_A3()
    {
        List<byte> commandBytes = [0x61, 0x33];
        
        return ExecuteRequest(commandBytes.ToArray());
    }

    public byte[] RespondProductType_A6()
    {
        List<byte> commandBytes = [0x61, 0x36];

        return ExecuteRequest(commandBytes.ToArray());
    }

    private List<byte> BuildWriteRequest(ushort address, byte[] data)
    {
        List<byte> command = [];
        
        // Example: address 7 is sent as the ASCII digits "007".
        var addressBytes = FlexComHelpers.PadLeft(Encoding.ASCII.GetBytes(address.ToString()), 3);
        command.AddRange(addressBytes);
        
        var asciiData = ConvertByteArrayToAscii(data);
        command.AddRange(asciiData);

        return command;
    }

    /// <summary>
    /// Restricted access until response is received, because only one request at same time is supported.
    /// </summary>
    /// <returns>The received response.</returns>
    /// <exception cref="TimeoutException">Thrown when no response is received before the timeout expires.</exception>
    private byte[] ExecuteRequest(byte[] request, int requestTimeoutMs = 1000, bool addTerminator = true, // subsequent parameters only used for FlexCom
        bool isDataCollect = false, bool checkTerminationByte = true)
    {
        lock (_lock)
        {
            // Clearing the reply first drops any stray frame that arrived before this request.
            _response = null;
            _resetEvent.Reset();
            
            _dataLink.Transmit(request, addTerminator, isDataCollect, checkTerminationByte);

            // If the wait returns while _response is still null, that case is also reported as
            // a timeout.
            if (_resetEvent.WaitOne(requestTimeoutMs) && _response != null)
            {
                var result = _response;
                _response = null;
                return result;
            }

            throw new TimeoutException($"Timeout after {requestTimeoutMs} ms");
        }
    }

    private void DataLink_FrameReceived(object? sender, FrameReceivedEventArgs e)
    {
        _response = e.Data;

        _resetEvent.Set();
    }

    /// <summary>
    /// Converts a dataWordsSizeBytes element of the type byte/ushort into an ASCII coded byte array.
    /// </summary>
	/// <param name="data">A byte/ushort element to convert.</param>
    /// <returns>An ASCII coded byte array.</returns>
    private static byte[] ConvertByteArrayToAscii(byte[] data)
    {
        // The value is always sent as five ASCII digits. Example: bytes {0x34, 0x12} give 0x1234,
        // which is sent as "04660".
        if (data.Length > 2 || data.Length == 0)
        {
            throw new ArgumentOutOfRangeException(nameof(data), "Only 1 or 2 bytes are supported.");   
        }

        ushort value;
        if (data.Length == 1)
        {
            value = data[0];
        }
        else
        {
            value = BitConverter.ToUInt16(data);
        }

        var using5ByteRepresentation = $"{value:D5}";

        return Encoding.ASCII.GetBytes(using5ByteRepresentation);
    }

    private static bool IsTerminationByteRequired(byte bytesToRead, ushort address)
    {
        // The termination byte is dropped only for reads of more than 32 bytes from the measure
        // data array.
        if (bytesToRead > 32)
        {
            if (MeasureDataArrayAddress.Contains(address))
            {
                return false;
            }
        }

        return true;
    }
}
