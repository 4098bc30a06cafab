/*
 * Converts an SMI port configuration between a 12-byte argument block and typed fields. ParseBytes
 * reads a received block into an object, and GetMessageBytes builds a block to send from separate
 * values. Both use the same cycle-time byte format, which ConvertPortCycleTime encodes and
 * ParsePortCycleTime decodes. Multi-byte fields go through the supplied IBitConverter, so the
 * caller's converter sets the byte order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application;

public class SmiPortConfiguration
{
    public enum PortModes : byte
    {
        Deactivated = 0,
        IolManual = 1,
        IolAutostart = 2,
        DiCq = 3,
        DoCq = 4
    }

    public enum ValidationBackup : byte
    {
        NoDeviceCheck = 0,
        TypeCompDeviceV10 = 1,
        TypeCompDeviceV11 = 2,
        TypeCompDeviceV11BackupRestore = 3,
        TypeCompDeviceV11Restore = 4
    }

    public enum IoBehavior : byte
    {
        NotSupported = 0,
        DigitalInput = 1,
        DigitalOutput = 2,
        Reserved0 = 3,
        Reserved1 = 4,
        Power2 = 5
    }

    public ushort ArgBlockId { get; set; }
    public PortModes PortMode { get; set; }
    public ValidationBackup ValidationAndBackup { get; set; }
    public IoBehavior Behavior { get; set; }
    public uint PortCycleTime { get; set; }
    public ushort VendorId { get; set; }
    public uint DeviceId { get; set; }

    /// <summary>
    /// Layout: bytes 0-1 ArgBlockId, 2 port mode, 3 validation/backup, 4 IO behavior, 5 encoded
    /// cycle time, 6-7 vendor id, 8-11 device id. The enum casts keep any byte value, including
    /// ones no enum member names.
    /// </summary>
    public static SmiPortConfiguration ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
    {
        if (dataBytes == null) throw new NullReferenceException();
        if (dataBytes.Length != 12)
        {
            throw new Exception($"Not enough bytes to parse SmiPortConfiguration. Expected length == 12 given length {dataBytes.Length} ");
        }
        SmiPortConfiguration temp = new SmiPortConfiguration();
        temp.ArgBlockId = bitConverter.ToUInt16(dataBytes, 0);
        temp.PortMode = (PortModes)dataBytes[2];
        temp.ValidationAndBackup = (ValidationBackup)dataBytes[3];
        temp.Behavior = (IoBehavior)dataBytes[4];
        temp.PortCycleTime = ParsePortCycleTime(dataBytes[5]);
        temp.VendorId = bitConverter.ToUInt16(dataBytes, 6);
        temp.DeviceId = bitConverter.ToUInt32(dataBytes, 8);
        return temp;
    }

    /// <summary>
    /// Writes the same field order that ParseBytes reads. The ArgBlockId is fixed at 0x8000 rather
    /// than passed in.
    /// </summary>
    public static byte[] GetMessageBytes(PortModes portMode, ValidationBackup validationBackup, IoBehavior ioBehavior,
        uint portCycleTimeUs, ushort vendorId, uint deviceId, IBitConverter bitConverter)
    {
        var temp = new List<byte>();
        temp.AddRange(bitConverter.GetBytes((ushort)0x8000)); //ArgBlockId
        temp.Add((byte)portMode); //PortMode
        temp.Add((byte)validationBackup); //ValidationAndBackup
        temp.Add((byte)ioBehavior); //Behaviour
        // Throws ArgumentOutOfRangeException for cycle times outside the three encodable ranges.
        temp.Add(ConvertPortCycleTime(portCycleTimeUs));        
        temp.AddRange(bitConverter.GetBytes(vendorId)); //VendorId
        temp.AddRange(bitConverter.GetBytes(deviceId)); //DeviceId

        return temp.ToArray();
    }

    /// <summary>
    /// Packs microseconds into two time-base bits (7-6) and a six-bit multiplier (5-0). Base 0
    /// covers 400-6300 in 100 µs steps, base 1 covers 6400-31600 in 400 µs steps, and base 2 covers
    /// 32000-132800 in 1600 µs steps. Values in the gaps between ranges, and values above 132800,
    /// throw. Integer division rounds down, so 2550 encodes as 0x19, which decodes back to 2500.
    /// </summary>
    public static byte ConvertPortCycleTime(uint portCycleTimeUs)
    {
        if(portCycleTimeUs == 0)
        {
            return 0x00; // Time base 00, multiplier 0 => Port Cycle Time == 0
        }
        if(portCycleTimeUs >= 400 && portCycleTimeUs <= 6300)
        {
            byte multiplier = (byte)(portCycleTimeUs / 100);
            if(multiplier < 4)
            {
                multiplier = 4;
            }
            if (multiplier > 63)
            {
                multiplier = 63;
            }
            return (byte)((0 << 6) | (multiplier & 0x3F));
        }
        if (portCycleTimeUs >= 6400 && portCycleTimeUs <= 31600)
        {
            // Example: 10000 gives (10000-6400)/400 = 9, so the result is 0x49.
            byte multiplier = (byte)((portCycleTimeUs-6400) / 400);
            if (multiplier > 63)
            {
                multiplier = 63;
            }
            return (byte)((1 << 6) | (multiplier & 0x3F));
        }

        if (portCycleTimeUs >= 32000 && portCycleTimeUs <= 132800)
        {
            // Example: 132800 gives 100800/1600 = 63, so the result is 0xBF.
            byte multiplier = (byte)((portCycleTimeUs - 32000) / 1600);
            if (multiplier > 63)
            {
                multiplier = 63;
            }
            return (byte)((2 << 6) | (multiplier & 0x3F));
        }

        throw new ArgumentOutOfRangeException("portCycleTimeUs", "Cycle time out of supported range.");
    }

    /// <summary>
    /// Reverses ConvertPortCycleTime. Example: 0x49 has base 1 and multiplier 9, which gives
    /// 6400+9*400 = 10000. Base-0 multipliers 1-3 decode to 100-300 µs, although the encoder never
    /// produces them.
    /// </summary>
    public static uint ParsePortCycleTime(byte encodedCycleTime)
    {
        if (encodedCycleTime == 0)
        {
            return 0;
        }

        int timeBase = (encodedCycleTime >> 6) & 0x03;
        int multiplier = encodedCycleTime & 0x3F;

        switch (timeBase)
        {
            case 0:
                return (uint)(multiplier * 100);
            case 1:
                return (uint)(6400 + multiplier * 400);
            case 2:
                return (uint)(32000 + multiplier * 1600);
        }

        // Reached only for time base 3 (top bits 11).
        throw new ArgumentOutOfRangeException("encodedCycleTime", "Reserved or invalid time base encoding.");
    }

}
