/*
 * Builds request frames made of a command byte, a total-length byte and the data, and sends them
 * through the transport. Each reply must repeat the command and state its own exact length. One
 * lock lets only one request at a time wait for a reply, and timed-out attempts are retried, so a
 * call can block for several timeouts. Parameter reads on indexes 0 and 1 are answered by direct
 * parameter reads, one byte per request. Other indexes use ISDU requests, whose first reply byte
 * is a signed status code. Process data and events come from the transport's cached values, and no
 * request is sent for them.
 */
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Polly;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

public class Protocol
{
    /// <summary>
    /// Timeouts are in milliseconds and apply to each attempt, and ExecuteRequestInternal retries a
    /// timed-out attempt up to 10 more times.
    /// </summary>
    public const int ReadDirectParameterTimeout = 1000;

    public const int ReadWriteParameterTimeout = 2000;

    public const int SetProcessDataOutTimeout = 500;

    public const int SetModeTimeout = 500;

    public const int GetModeTimeout = 300;

    public const int ReadSerialNumberTimeout = 300;

    /// <summary>
    /// Held for each whole transport exchange so that only one request at a time waits for a reply,
    /// because the transport matches replies by command byte alone.
    /// </summary>
    private readonly object _lockObject = new object();

    private readonly IUdpTransport _transport;

    public Protocol(IUdpTransport transport)
    {
        _transport = transport ?? throw new ArgumentNullException(nameof(transport));
    }

    public byte ReadDirectParameter(byte index)
    {
        Packet packet = Packet.Create((byte)Command.ReadParam, index);
        Packet response = ExecuteRequestInternal(packet, ReadDirectParameterTimeout);
        // Length includes the two header bytes, so a Length of at least 9 means Data has at least
        // 7 bytes and Data[6] exists.
        if (response.Length < 9)
        {
            throw new Exception($"ReadDirectParameter response length should be at least 9, but received length is {response.Length}.");
        }

        return response.Data[6];
    }

    public byte[] ReadParameter(ushort index, byte subIndex)
    {
        // Indexes 0 and 1 are always served by direct parameter reads and never by ISDU.
        if (IndexIsDirectParameter(index, subIndex, out var bytes))
        {
            return bytes;
        }

        // The index goes low byte first, so 0x1234 is sent as 0x34, 0x12. The fourth byte is 1
        // here and 0 in WriteParameter.
        Packet packet = Packet.Create((byte)Command.Isdu, new byte[6]
        {
                (byte)index,
                (byte)(index >> 8),
                subIndex,
                1,
                0,
                0
        });
        Packet response = ExecuteRequestInternal(packet, ReadWriteParameterTimeout);
        CheckDataLength(response.Data, 6);
        CheckErrorCode(response.Data);
        // The value follows the six leading reply bytes, so a reply of exactly six bytes gives an
        // empty array.
        return response.Data.Skip(6).ToArray();
    }

    public void WriteParameter(ushort index, byte subIndex, byte[] data)
    {
        List<byte> list = new List<byte>
        {
            (byte)index,
            (byte)(index >> 8),
            subIndex,
            0,
            0,
            0
        };
        // data must not be null, because AddRange throws on null.
        list.AddRange(data);
        Packet packet = Packet.Create((byte)Command.Isdu, list.ToArray());
        Packet response = ExecuteRequestInternal(packet, ReadWriteParameterTimeout);
        CheckDataLength(response.Data, 6);
        CheckErrorCode(response.Data);
    }

    /// <summary>
    /// Returns 16 bytes. Positions 0 and 15 stay zero, and positions 1 to 14 hold direct parameters
    /// 1 to 14, each fetched by its own request.
    /// </summary>
    public byte[] ReadDirectParameterPage1()
    {
        List<byte> list = new List<byte>();
        list.Add(0);
        for (int i = 1; i <= 14; i++)
        {
            list.Add(ReadDirectParameter((byte)i));
        }

        list.Add(0);
        return list.ToArray();
    }

    /// <summary>
    /// Returns direct parameters 16 to 31 as 16 bytes, with one request per byte.
    /// </summary>
    public byte[] ReadDirectParameterPage2()
    {
        List<byte> list = new List<byte>();
        for (int i = 16; i <= 31; i++)
        {
            list.Add(ReadDirectParameter((byte)i));
        }

        return list.ToArray();
    }

    /// <summary>
    /// No request is sent here, because the transport's cached value is returned as it is.
    /// </summary>
    public byte[] GetProcessDataIn()
    {
        return _transport.GetProcessData();
    }

    public byte[] GetEvents()
    {
        return _transport.GetEvents();
    }

    public byte GetMode()
    {
        // The GetMode request carries no data, and the reply must hold exactly 7 data bytes with
        // the mode in the last one.
        Packet packet = Packet.Create((byte)Command.GetMode);
        Packet response = ExecuteRequestInternal(packet, GetModeTimeout);
        if (response.Data.Length != 7)
        {
            throw new Exception($"al get dl mode response data length should be 7, but received length is {response.Data.Length}.");
        }

        return response.Data[6];
    }

    public void SetProcessDataOut(byte[] processDataOut)
    {
        // Two zero bytes come before the output bytes in the request data.
        List<byte> list = new List<byte> { 0, 0 };
        list.AddRange(processDataOut);
        Packet packet = Packet.Create((byte)Command.PdOutUpdate, list.ToArray());
        Packet response = ExecuteRequestInternal(packet, SetProcessDataOutTimeout);
        CheckDataLength(response.Data, 6);
        CheckErrorCode(response.Data);
        // After the update is acknowledged, a second exchange switches the mode, and if that
        // exchange fails the output update has already been sent.
        SetMode(OperatingMode.ProcessDataOutputOperate);
    }

    public void AnswerHeartbeat()
    {
        _transport.SendHeartbeat();
    }

    public string ReadSerialNumber()
    {
        Packet packet = Packet.Create((byte)Command.ReadSerialNumber);
        Packet response = ExecuteRequestInternal(packet, ReadSerialNumberTimeout);
        // Exactly 12 data bytes are needed. The last eight become 16 uppercase hex digits, so 0x0A
        // followed by 0xFF gives "0AFF".
        if (response.Data.Length != 12)
        {
            throw new Exception($"dev cfg serial response data length should be 10, but received length is {response.Data.Length}.");
        }

        return string.Concat(from b in response.Data.Skip(4)
                             select $"{b:X2}");
    }

    public string ReadProductName()
    {
        return ReadStringInternal((byte)Command.ReadProductName);
    }

    public string ReadVendorName()
    {
        return ReadStringInternal((byte)Command.ReadVendor);
    }

    public string ReadHardwareVersion()
    {
        return ReadStringInternal((byte)Command.ReadHardwareVersion);
    }

    public string ReadSoftwareVersion()
    {
        return ReadStringInternal((byte)Command.ReadSoftwareVersion);
    }

    internal void SetMode(OperatingMode mode)
    {
        Packet packet = Packet.Create((byte)Command.ModeChange, new byte[1] { (byte)mode });
        Packet response = ExecuteRequestInternal(packet, SetModeTimeout);
        CheckDataLength(response.Data, 6);
        CheckErrorCode(response.Data);
    }

    /// <summary>
    /// Returns false for index 2 and above, with bytes left null. SubIndex 0 returns a whole page,
    /// and any other subIndex reads a single parameter.
    /// </summary>
    private bool IndexIsDirectParameter(ushort index, byte subIndex, out byte[] bytes)
    {
        bytes = null;
        if (index >= 2)
        {
            return false;
        }

        if (subIndex == 0)
        {
            if (index == 0)
            {
                bytes = ReadDirectParameterPage1();
            }

            if (index == 1)
            {
                bytes = ReadDirectParameterPage2();
            }
        }
        else
        {
            if (index == 0)
            {
                bytes = new byte[1] { ReadDirectParameter(subIndex) };
            }

            if (index == 1)
            {
                // Page 2 starts at direct parameter 16, so subIndex 1 maps to 16 and subIndex 3
                // maps to 18.
                byte parameterIndex = (byte)((subIndex + 16) - 1);
                bytes = new byte[1] { ReadDirectParameter(parameterIndex) };
            }
        }

        return true;
    }

    private void CheckDataLength(byte[] data, int minimumLength)
    {
        if (data.Length < minimumLength)
        {
            throw new Exception($"Packet with insufficient data length received: Expected: {minimumLength}, Received: {data.Length}");
        }
    }

    private void CheckErrorCode(byte[] data)
    {
        // The status byte is read as signed so it lines up with the negative ErrorCode values, for
        // example 0xF7 becomes -9.
        ErrorCode errorCode = (ErrorCode)(sbyte)data[0];
        if (errorCode == ErrorCode.NoError)
        {
            return;
        }

        if (errorCode == ErrorCode.IsduError)
        {
            // For ISDU errors, the detail code comes from the bytes after the six leading ones.
            int isduError = ExtractIdsuError(data);
            throw CommunicationErrorHandler.CreateException(isduError);
        }

        throw CommunicationErrorHandler.CreateException(data[0]);
    }

    /// <summary>
    /// Builds the detail code from the bytes after index 6. One byte is used as it is, two bytes
    /// are read by BitConverter in machine byte order, and no trailing bytes gives 0.
    /// </summary>
    private int ExtractIdsuError(byte[] data)
    {
        if (data.Length > 6)
        {
            List<byte> list = data.Skip(6).ToList();
            if (list.Count == 1)
            {
                return list[0];
            }

            if (list.Count == 2)
            {
                return BitConverter.ToUInt16(list.ToArray(), 0);
            }

            if (list.Count == 3)
            {
                return BitConverter.ToInt32(list.ToArray(), 0);
            }
        }

        return 0;
    }

    private string ReadStringInternal(byte command)
    {
        Packet packet = Packet.Create(command);
        // String reads use a fixed 100 ms per attempt.
        Packet response = ExecuteRequestInternal(packet, 100);
        if (response.Data.Length < 4)
        {
            throw new Exception($"Command {command} response data length should be minimum 4, but received length is {response.Data.Length}.");
        }

        byte status = response.Data[0];
        if (status != 0)
        {
            throw CommunicationErrorHandler.CreateExceptionForMethod("ReadStringInternal", $"Failed with error {status}");
        }

        // Text starts at data byte 6, so a reply of 4 or 5 data bytes yields an empty string.
        IEnumerable<byte> data = response.Data.Skip(6);
        return Encoding.ASCII.GetString(data.ToArray());
    }

    private Packet ExecuteRequestInternal(Packet request, int timeoutMs)
    {
        // The frame is the command, then the total length including these two header bytes, then
        // the data.
        List<byte> requestBytes = new List<byte> { request.Command, request.Length };
        requestBytes.AddRange(request.Data);
        byte[] responseBytes;
        lock (_lockObject)
        {
            // Polly re-runs the call after each TimeoutException, so up to 11 attempts are made:
            // an ISDU read can take 11 × 2000 ms before the exception reaches the caller. Other
            // exceptions pass straight through, and other callers wait on the lock the whole time.
            responseBytes = Policy.Handle<TimeoutException>().Retry(10).Execute(() => _transport.ExecuteRequest(requestBytes.ToArray(), timeoutMs));
        }

        if (responseBytes == null)
        {
            throw new Exception($"No response received after 10 retries.");
        }

        if (responseBytes.Length < 2)
        {
            throw new Exception($"No valid protocol packet received: received length: {responseBytes.Length}, minimum length should be 2 [CMD, LEN].");
        }

        byte command = responseBytes[0];
        byte length = responseBytes[1];
        // The length byte counts the whole frame, so a truncated or padded datagram is rejected.
        if (responseBytes.Length != length)
        {
            throw new Exception($"Expected response length: {length}, received length: {responseBytes.Length}.");
        }

        if (command != request.Command)
        {
            throw new Exception($"Expected response command: {request.Command}, received command: {command}.");
        }

        // Only the data after the two header bytes is kept, and the new Packet recomputes Length
        // from that data.
        return Packet.Create(command, responseBytes.Skip(2).ToArray());
    }

    /// <summary>
    /// A request or reply frame that cannot be changed after creation. Instances come only from the
    /// Create overloads, which turn null data into an empty array.
    /// </summary>
    internal class Packet
    {
        protected Packet(byte command, byte[] data)
        {
            Command = command;
            Data = data;
        }

        public byte Command { get; }

        /// <summary>
        /// Cast to byte, so it can describe frames of at most 255 bytes.
        /// </summary>
        public byte Length => (byte)(2 + Data.Length);

        public byte[] Data { get; }

        public static Packet Create(byte command)
        {
            return new Packet(command, Array.Empty<byte>());
        }

        public static Packet Create(byte command, byte data)
        {
            return new Packet(command, new byte[1] { data });
        }

        public static Packet Create(byte command, byte[] data)
        {
            if (data == null)
            {
                data = Array.Empty<byte>();
            }

            return new Packet(command, data);
        }
    }
}
