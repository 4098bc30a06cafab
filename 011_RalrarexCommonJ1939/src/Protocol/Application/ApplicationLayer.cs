/*
 * Runs J1939 diagnostic exchanges with one device address over an ITransportLayer: DM14 memory
 * reads and writes answered by DM15 and DM16, PGN requests, and DM1 messages raised as
 * DtcReceived. Each request method holds the shared AsyncLock, opens a PduReader for the reply
 * PGNs, transmits, reads replies in a fixed order and disposes the reader in finally. The
 * PduReceived subscription lasts from construction until Dispose.
 */
using System.Buffers.Binary;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Nito.AsyncEx;
using PacketDotNet.Utils.Converters;

namespace Ralrarex.Common.J1939.Protocol.Application;

public class ApplicationLayer : IApplicationLayer, IDisposable
{
    private const uint Dm1Pgn = 0xFECA;

    private static readonly ILogger Logger = Logging.Logger<ApplicationLayer>.Create();
    /// <summary>
    /// Keeps the three request methods from overlapping on this instance; AsyncLock is not
    /// reentrant, so nesting them would deadlock.
    /// </summary>
    private readonly AsyncLock _asyncLock = new();
    private readonly byte _deviceAddress;
    private readonly Id _dm14Id;
    private readonly Id _dm15Id;
    private readonly Id _dm16Id;
    private readonly Id _requestId;
    private readonly ITransportLayer _transportLayer;

    public ApplicationLayer(ITransportLayer transport, byte deviceAddress)
    {
        _transportLayer = transport;
        _transportLayer.PduReceived += TransportLayer_PduReceived;
        _deviceAddress = deviceAddress;
        // Only the DM14 identifier is sent on; the DM15 and DM16 PGNs are handed to each PduReader
        // as the reply PGNs.
        _dm14Id = Id.CreateIdFromPgn(0xD900, 0, _deviceAddress, 6);
        _dm15Id = Id.CreateIdFromPgn(0xD800, 0, _deviceAddress, 6);
        _dm16Id = Id.CreateIdFromPgn(0xD700, 0, _deviceAddress, 6);
        _requestId = Id.CreateId(0xEA, _deviceAddress, 0, 6, 0, 0);
    }

    public event EventHandler<DtcReceivedEventArgs> DtcReceived;

    public async Task WriteMemoryByAddress(uint memoryAddress, byte[] data, byte pointerType = 0x01,
        byte addressExtension = 0x00)
    {
        using var lockGuard = await _asyncLock.LockAsync();
        var reader = new PduReader(_transportLayer, (byte?)_deviceAddress, _dm15Id.Pgn, _dm16Id.Pgn);
        try
        {
            var request0 = DM14Request.Create(0x1, memoryAddress, addressExtension,
                (byte)Constants.DM14Command.Write, pointerType, 0x1);
            await _transportLayer.Transmit(_dm14Id, request0.Data);
            var response0 = await reader.ReadNextPdu(750).ConfigureAwait(false);
            CheckMemoryAccessResponseStatus(response0, Constants.MemoryAccessStates.Proceed);
            // The key is read from bytes 6 and 7 of the first DM15, low byte first: 0x34 then 0x12
            // gives 0x1234.
            var key = (ushort)(response0.Data[7] << 8 | response0.Data[6]);
            var request1 = DM14Request.Create(0x1, memoryAddress, addressExtension,
                (byte)Constants.DM14Command.Write, pointerType, key);
            await _transportLayer.Transmit(new Pdu(_dm14Id, request1.Data));
            var response1 = await reader.ReadNextPdu(750).ConfigureAwait(false);
            CheckMemoryAccessResponseStatus(response1, Constants.MemoryAccessStates.Proceed);
            // One DM16 frame holds a length byte, then the data, then 0xFF padding up to eight
            // bytes; for example, AA BB becomes 02 AA BB FF FF FF FF FF.
            var dataFrames = new List<byte> { (byte)data.Length };
            dataFrames.AddRange(data);
            while (dataFrames.Count < 8) dataFrames.Add(0xFF);
            await _transportLayer.Transmit(_dm16Id, dataFrames.ToArray());
            var response3 = await reader.ReadNextPdu(750).ConfigureAwait(false);
            CheckMemoryAccessResponseStatus(response3, Constants.MemoryAccessStates.OperationCompleted);

            // send operation completed
            SendOperationCompleted(memoryAddress, pointerType, addressExtension);
        }
        catch (OperationCanceledException e)
        {
            // Cancellation is logged to the console and rethrown; other exceptions pass through
            // unchanged.
            Console.WriteLine(e);
            throw;
        }
        finally
        {
            reader.Dispose();
        }
    }

    public async Task<byte[]> ReadMemoryByAddress(uint memoryAddress, byte pointerType = 0x01,
        byte addressExtension = 0x00)
    {
        using var lockGuard = await _asyncLock.LockAsync();
        Logger.Info($"ReadMemoryByAddress: {memoryAddress:X4} from {_deviceAddress:X2}");
        var reader = new PduReader(_transportLayer, (byte?)_deviceAddress, _dm15Id.Pgn, _dm16Id.Pgn);
        try
        {
            var request0 = DM14Request.Create(0x1, memoryAddress, addressExtension,
                (byte)Constants.DM14Command.Read, pointerType, 0x1);
            await _transportLayer.Transmit(_dm14Id, request0.Data);
            var pdu = await reader.ReadNextPdu(750).ConfigureAwait(false);
            var response0 = CheckMemoryAccessResponseStatus(pdu, Constants.MemoryAccessStates.Proceed);
            // Seed stores bytes 6 and 7 swapped and CalculateKey swaps them back, so on a
            // little-endian host 34 12 gives key 0x1234, as in WriteMemoryByAddress.
            var key = CalculateKey(response0.Seed);
            var request1 = DM14Request.Create(0x1, memoryAddress, addressExtension,
                (byte)Constants.DM14Command.Read, pointerType, key);
            await _transportLayer.Transmit(new Pdu(_dm14Id, request1.Data));
            var response2 = await reader.ReadNextPdu(750).ConfigureAwait(false);
            // This reply is only checked for being a DM15 without a reported error; its status is
            // not compared.
            CheckMemoryAccessResponseStatus(response2);
            // The DM16 data precedes the final DM15 but is unpacked only after that DM15 reports
            // OperationCompleted.
            var response3 = await reader.ReadNextPdu(750).ConfigureAwait(false); // binary transfer
            var response4 = await reader.ReadNextPdu(750).ConfigureAwait(false);
            CheckMemoryAccessResponseStatus(response4, Constants.MemoryAccessStates.OperationCompleted);
            var result = ProcessBinaryData(response3);

            // send operation completed
            SendOperationCompleted(memoryAddress, pointerType, addressExtension);

            return result;
        }
        catch (OperationCanceledException e)
        {
            Console.WriteLine(e);
            throw;
        }
        finally
        {
            reader.Dispose();
        }
    }

    public async Task<byte[]> RequestPgn(uint pgn)
    {
        using var lockGuard = await _asyncLock.LockAsync();
        Logger.Info($"Request PGN: {pgn:X4} from {_deviceAddress:X2}");
        if (pgn > 0x1FFFF) throw new Exception("Defined PGN out of range!");
        var reader = new PduReader(_transportLayer, (byte?)_deviceAddress, pgn);
        // The PGN is sent as three bytes, low byte first. For 0xFECA, the big-endian bytes are 00
        // 00 FE CA; reversed they are CA FE 00 00; dropping the last byte leaves CA FE 00.
        var pgnBytes = EndianBitConverter.Big.GetBytes(pgn).ToList();
        pgnBytes.Reverse();
        pgnBytes.RemoveAt(pgnBytes.Count - 1);

        byte[] returnValue = null;
        try
        {
            await _transportLayer.Transmit(_requestId, pgnBytes.ToArray());
            // The first PDU the reader yields is returned raw, without any status check.
            returnValue = (await reader.ReadNextPdu(750)).Data;
        }
        catch (OperationCanceledException e)
        {
            Console.WriteLine(e);
            throw;
        }
        finally
        {
            reader.Dispose();
        }

        Logger.Info($"Request PGN: {pgn:X4} from {_deviceAddress:X2}: {returnValue.ToHexString()}");
        return returnValue;
    }

    public void Dispose()
    {
        _transportLayer.PduReceived -= TransportLayer_PduReceived;
    }

    private void TransportLayer_PduReceived(object sender, PduReceivedEventArgs e)
    {
        if (e.Pdu.Pgn == Dm1Pgn)
        {
            var dm01Message = new DM01Message(e.Pdu.Data, e.Pdu.SourceAddress);
            // A payload that is not eight bytes long leaves Spn and Fmi at zero in DM01Message, so
            // it raises no event, just as any message with a zero SPN or FMI does not.
            if (dm01Message.Fmi != 0 && dm01Message.Spn != 0)
                DtcReceived?.Invoke(this, new DtcReceivedEventArgs(dm01Message, e.Pdu.TimeStamp));
        }
    }

    private DM15Response CheckMemoryAccessResponseStatus(Pdu pdu,
        Constants.MemoryAccessStates? expectedStatus = null)
    {
        // Anything but PDU format 0xD8, the DM15 format, is rejected; DM15Response reads bytes 0
        // to 7, so shorter data throws there.
        if (pdu.Id.PduFormat != 0xD8)
            throw new Exception("Did not receive expected DM15 message");

        if (pdu.Data.IsNullOrEmpty())
            throw new Exception("Received DM15 message without data");

        var response = DM15Response.Parse(pdu.Data);
        var status = (Constants.MemoryAccessStates)response.Status;

        // Busy or OperationFailed throw only when the EDPC extension byte is 0x06; otherwise they
        // fall through to the expected-status check, so a null expectation lets them pass.
        if (status == Constants.MemoryAccessStates.OperationFailed ||
            status == Constants.MemoryAccessStates.Busy)
        {
            var errorIndicator = response.ErrorIndicator;
            if (response.EdpcExtension == 0x06)
                throw new Exception($"Memory access response message responded with error code: {errorIndicator}");
        }

        if (expectedStatus != null && status != expectedStatus)
            throw new Exception(
                $"Status of the memory access response message is not like expected. Status:{status} Expected Status: {expectedStatus}");

        Console.WriteLine("Status: " + status);

        return response;
    }

    private byte[] ProcessBinaryData(Pdu dataTransferFrame)
    {
        // Byte 0 counts the data bytes, so 03 11 22 33 FF FF FF FF yields 11 22 33. Take stops at
        // the array end, so a count larger than the data returns fewer bytes.
        if (dataTransferFrame == null || dataTransferFrame.Id.PduFormat != 0xD7)
            throw new Exception("Did not receive expected DM16 message");

        var length = dataTransferFrame.Data[0];

        return dataTransferFrame.Data.Skip(1).Take(length).ToArray();
    }

    private void SendOperationCompleted(uint memoryAddress, byte pointerType, byte addressExtension)
    {
        // The closing DM14 carries key 0xFFFF and no reply is read for it.
        var request = DM14Request.Create(0x1, memoryAddress, addressExtension,
            (byte)Constants.DM14Command.OperationCompleted, pointerType, 0xFFFF);
        _transportLayer.Transmit(_dm14Id, request.Data);
    }

    /// <summary>
    /// Swaps the two bytes: 0x3412 becomes 0x1234.
    /// </summary>
    private static ushort CalculateKey(ushort seed)
    {
        return BitConverter.ToUInt16(BitConverter.GetBytes(seed).Reverse().ToArray(), 0);
    }
}
