/*
 * Event data for one IO-Link event, decoded from a fixed seven-byte block by ParseEventInfo. Bytes
 * 0 to 4 each fill one field, in this order: port, instance, type, mode and source. Bytes 5 and 6
 * form the event code through the supplied IBitConverter.
 */
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application;

public class IolEventArgs : EventArgs
{
    public enum EvInstance : byte
    {
        Unknown,
        Reserved0,
        Reserved1,
        Reserved2,
        Application
    }

    public enum EvMode : byte
    {
        Reserved,
        SingleShot,
        Disappears,
        Appears
    }

    public enum EvSource : byte
    {
        Device,
        MasterOrPort
    }


    public enum EvType : byte
    {
        Reserved,
        Notification,
        Warning,
        Error
    }

    public byte Port { get; private set; }
    public EvInstance Instance { get; private set; }
    public EvType Type { get; private set; }
    public EvMode Mode { get; private set; }
    public EvSource Source { get; private set; }
    public ushort Code { get; private set; }

    /// <summary>
    /// Parses IoLink event argument block
    /// </summary>
    /// <returns>parsed IO-link event</returns>
    public static IolEventArgs ParseEventInfo(byte[] dataBytes, IBitConverter bitConverter) 
    {
        IolEventArgs eventInfo = null;
        // Null input, or any length other than exactly 7, yields null.
        if (dataBytes is { Length: 7 })
        {
            eventInfo = new IolEventArgs();
            eventInfo.Port = dataBytes[0];
            // The enum casts do not check their input, so a byte outside the defined values is
            // kept as an unnamed enum value. For example, 9 in byte 1 becomes Instance 9.
            eventInfo.Instance = (EvInstance) dataBytes[1];
            eventInfo.Type = (EvType) dataBytes[2];
            eventInfo.Mode = (EvMode) dataBytes[3];
            eventInfo.Source = (EvSource) dataBytes[4];
            // With a big-endian converter, bytes 0x18 0x01 give the code 0x1801.
            eventInfo.Code = bitConverter.ToUInt16(dataBytes, 5);
        }

        return eventInfo;
    }
}
