/*
 * Freezable, cloneable model of the DeviceInfo section: vendor and product identity, supported bit
 * rates, CANopen feature switches and PDO counts.
 */
namespace Ralrarex.Common.Import.CanOpen;

public interface IDeviceInfo : IFreezable
{
    string VendorName { get; set; }
    uint VendorNumber { get; set; }
    string ProductName { get; set; }
    uint ProductNumber { get; set; }
    uint RevisionNumber { get; set; }
    string OrderCode { get; set; }
    /// <summary>
    /// One flags value standing for all the per-rate keys; 125 and 250 kbit/s together are 16 | 32
    /// = 48.
    /// </summary>
    BaudRate SupportedBaudRates { get; set; }
    bool DynamicChannelsSupported { get; set; }
    bool GroupMessaging { get; set; }
    bool LssSupported { get; set; }
    uint Granularity { get; set; }
    bool SimpleBootUpSlave { get; set; }
    bool SimpleBootUpMaster { get; set; }
    uint NrOfRxPdo { get; set; }
    uint NrOfTxPdo { get; set; }
    int CompactPdo { get; set; }
    IDeviceInfo Clone();
}
