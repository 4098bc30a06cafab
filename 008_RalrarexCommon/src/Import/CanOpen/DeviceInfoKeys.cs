/*
 * Section and key names of the DeviceInfo section of a CANopen description file. Each key pairs
 * with an IDeviceInfo property of similar name, and the values are the exact strings written to
 * and read from the file.
 */
namespace Ralrarex.Common.Import.CanOpen;

public static class DeviceInfoKeys
{
    public const string SectionName = "DeviceInfo";
    public const string VendorName = "VendorName";
    public const string VendorNumber = "VendorNumber";
    public const string ProductName = "ProductName";
    public const string ProductNumber = "ProductNumber";
    public const string RevisionNumber = "RevisionNumber";
    public const string OrderCode = "OrderCode";
    /// <summary>
    /// There is one key per bit rate, while IDeviceInfo keeps all supported rates in a single
    /// BaudRate flags value.
    /// </summary>
    public const string BaudRate10 = "BaudRate_10";
    public const string BaudRate20 = "BaudRate_20";
    public const string BaudRate50 = "BaudRate_50";
    public const string BaudRate125 = "BaudRate_125";
    public const string BaudRate250 = "BaudRate_250";
    public const string BaudRate500 = "BaudRate_500";
    public const string BaudRate800 = "BaudRate_800";
    public const string BaudRate1000 = "BaudRate_1000";
    public const string DynamicChannelsSupported = "DynamicChannelsSupported";
    public const string GroupMessaging = "GroupMessaging";
    /// <summary>
    /// The key text uses an underscore here and capitals for PDO below, so it differs from the
    /// matching IDeviceInfo property names.
    /// </summary>
    public const string LssSupported = "LSS_Supported";
    public const string Granularity = "Granularity";
    public const string SimpleBootUpSlave = "SimpleBootUpSlave";
    public const string SimpleBootUpMaster = "SimpleBootUpMaster";
    public const string NrOfRxPdo = "NrOfRXPDO";
    public const string NrOfTxpdo = "NrOfTXPDO";
    public const string CompactPdo = "CompactPDO";
}
