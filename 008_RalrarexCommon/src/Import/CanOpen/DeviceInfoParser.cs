/*
 * Maps the device info section to an EdsDeviceInfo and back. Parse reads text, numeric and flag
 * keys and folds every baud rate key read as true into one BaudRate flag value. Serialize writes
 * the vendor, product and revision numbers in hexadecimal, each flag as 1 or 0 and the other
 * numbers as they are, then passes the list to EdsValues.WriteSection.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes the device info section. Each supported baud rate is a key set to 1; the
/// section has no key for 100 kbit/s.
/// </summary>
public class DeviceInfoParser : IDeviceInfoParser
{
    /// <summary>
    /// Pairs each baud rate key with its flag. Parse and Serialize both walk this table, so a rate
    /// added here is read and written alike.
    /// </summary>
    private static readonly (string Key, BaudRate BaudRate)[] BaudRateKeys =
    {
        (DeviceInfoKeys.BaudRate10, BaudRate.BaudRate10), (DeviceInfoKeys.BaudRate20, BaudRate.BaudRate20),
        (DeviceInfoKeys.BaudRate50, BaudRate.BaudRate50), (DeviceInfoKeys.BaudRate125, BaudRate.BaudRate125),
        (DeviceInfoKeys.BaudRate250, BaudRate.BaudRate250), (DeviceInfoKeys.BaudRate500, BaudRate.BaudRate500),
        (DeviceInfoKeys.BaudRate800, BaudRate.BaudRate800), (DeviceInfoKeys.BaudRate1000, BaudRate.BaudRate1000),
    };

    public IDeviceInfo Parse(IEnumerable<KeyValuePair<string, string>> properties)
    {
        return new EdsDeviceInfo
        {
            VendorName = properties.Find(DeviceInfoKeys.VendorName),
            VendorNumber = properties.FindUInt(DeviceInfoKeys.VendorNumber),
            ProductName = properties.Find(DeviceInfoKeys.ProductName),
            ProductNumber = properties.FindUInt(DeviceInfoKeys.ProductNumber),
            RevisionNumber = properties.FindUInt(DeviceInfoKeys.RevisionNumber),
            OrderCode = properties.Find(DeviceInfoKeys.OrderCode),
            SupportedBaudRates = BaudRateKeys.Where(b => properties.FindBool(b.Key)).Aggregate((BaudRate)0, (all, b) => all | b.BaudRate),
            DynamicChannelsSupported = properties.FindBool(DeviceInfoKeys.DynamicChannelsSupported),
            GroupMessaging = properties.FindBool(DeviceInfoKeys.GroupMessaging),
            LssSupported = properties.FindBool(DeviceInfoKeys.LssSupported),
            Granularity = properties.FindUInt(DeviceInfoKeys.Granularity),
            SimpleBootUpSlave = properties.FindBool(DeviceInfoKeys.SimpleBootUpSlave),
            SimpleBootUpMaster = properties.FindBool(DeviceInfoKeys.SimpleBootUpMaster),
            NrOfRxPdo = properties.FindUInt(DeviceInfoKeys.NrOfRxPdo),
            NrOfTxPdo = properties.FindUInt(DeviceInfoKeys.NrOfTxpdo),
            CompactPdo = (int)properties.FindUInt(DeviceInfoKeys.CompactPdo),
        };
    }

    public string Serialize(IDeviceInfo deviceInfo)
    {
        // Vendor, product and revision numbers are written in hexadecimal with a 0x prefix, so 418
        // becomes 0x1A2.
        var properties = new List<(string, object)>
        {
            (DeviceInfoKeys.VendorName, deviceInfo.VendorName), (DeviceInfoKeys.VendorNumber, $"0x{deviceInfo.VendorNumber:X}"),
            (DeviceInfoKeys.ProductName, deviceInfo.ProductName), (DeviceInfoKeys.ProductNumber, $"0x{deviceInfo.ProductNumber:X}"),
            (DeviceInfoKeys.RevisionNumber, $"0x{deviceInfo.RevisionNumber:X}"), (DeviceInfoKeys.OrderCode, deviceInfo.OrderCode),
        };
        // Each of the eight table rates is written whatever the value, as 1 when its bit is set
        // and 0 when not.
        properties.AddRange(BaudRateKeys.Select(b => (b.Key, (object)Flag(deviceInfo.SupportedBaudRates.HasFlag(b.BaudRate)))));
        // Granularity, CompactPdo and the PDO counts are passed as plain numbers, unlike the
        // hexadecimal identity numbers above.
        properties.AddRange(new (string, object)[]
        {
            (DeviceInfoKeys.SimpleBootUpMaster, Flag(deviceInfo.SimpleBootUpMaster)), (DeviceInfoKeys.SimpleBootUpSlave, Flag(deviceInfo.SimpleBootUpSlave)),
            (DeviceInfoKeys.Granularity, deviceInfo.Granularity), (DeviceInfoKeys.DynamicChannelsSupported, Flag(deviceInfo.DynamicChannelsSupported)),
            (DeviceInfoKeys.CompactPdo, deviceInfo.CompactPdo), (DeviceInfoKeys.GroupMessaging, Flag(deviceInfo.GroupMessaging)),
            (DeviceInfoKeys.NrOfRxPdo, deviceInfo.NrOfRxPdo), (DeviceInfoKeys.NrOfTxpdo, deviceInfo.NrOfTxPdo),
            (DeviceInfoKeys.LssSupported, Flag(deviceInfo.LssSupported)),
        });
        return EdsValues.WriteSection(DeviceInfoKeys.SectionName, properties.ToArray());
    }

    /// <summary>
    /// Gives the 1/0 form that every flag key is written in.
    /// </summary>
    private static int Flag(bool value) => value ? 1 : 0;
}
