using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;

/// <summary>
/// One 16-byte record of the encoder's event log: its event number (bytes 0 to 3) and its status
/// code (bytes 4 to 7), most significant byte first as SDL sends numbers. The record's other
/// bytes are not read.
/// </summary>
public class HogEventLogEntry
{
    public HogEventLogEntry(byte[] record)
    {
        EventNo = (record[0] << 24) | (record[1] << 16) | (record[2] << 8) | record[3];
        StatusCode = new EventStatusCode((uint)((record[4] << 24) | (record[5] << 16) | (record[6] << 8) | record[7]));
    }

    public int EventNo { get; }

    public EventStatusCode StatusCode { get; }
}
