/*
 * Holds the values of the device info section, with every setter going through the Freezable
 * base's Set and Clone returning an unfrozen copy from the base's CloneUnfrozen. DeviceInfoParser
 * fills it, and EdsManager freezes it after import and finds descriptions by VendorNumber and
 * ProductNumber. DcfFactory clones it for a configuration, so a stored description's instance is
 * not changed.
 */
namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// The device info section of a description file: vendor and product, the supported baud rates
/// and the communication features.
/// </summary>
public class EdsDeviceInfo : Freezable, IDeviceInfo
{
    private string _vendorName;
    private uint _vendorNumber;
    private string _productName;
    private uint _productNumber;
    private uint _revisionNumber;
    private string _orderCode;
    /// <summary>
    /// A set of flags: each supported rate is one bit, and the parser combines them with |.
    /// </summary>
    private BaudRate _supportedBaudRates;
    private bool _dynamicChannelsSupported;
    private bool _groupMessaging;
    private bool _lssSupported;
    private uint _granularity;
    private bool _simpleBootUpSlave;
    private bool _simpleBootUpMaster;
    /// <summary>
    /// The receive and transmit PDO counts are written back as plain numbers, not in hexadecimal.
    /// </summary>
    private uint _nrOfRxPdo;
    private uint _nrOfTxPdo;
    /// <summary>
    /// Signed, unlike the other numbers here; the parser casts the unsigned value it reads.
    /// </summary>
    private int _compactPdo;

    public string VendorName { get => _vendorName; set => Set(ref _vendorName, value); }
    public uint VendorNumber { get => _vendorNumber; set => Set(ref _vendorNumber, value); }
    public string ProductName { get => _productName; set => Set(ref _productName, value); }
    public uint ProductNumber { get => _productNumber; set => Set(ref _productNumber, value); }
    public uint RevisionNumber { get => _revisionNumber; set => Set(ref _revisionNumber, value); }
    public string OrderCode { get => _orderCode; set => Set(ref _orderCode, value); }
    public BaudRate SupportedBaudRates { get => _supportedBaudRates; set => Set(ref _supportedBaudRates, value); }
    public bool DynamicChannelsSupported { get => _dynamicChannelsSupported; set => Set(ref _dynamicChannelsSupported, value); }
    public bool GroupMessaging { get => _groupMessaging; set => Set(ref _groupMessaging, value); }
    public bool LssSupported { get => _lssSupported; set => Set(ref _lssSupported, value); }
    public uint Granularity { get => _granularity; set => Set(ref _granularity, value); }
    public bool SimpleBootUpSlave { get => _simpleBootUpSlave; set => Set(ref _simpleBootUpSlave, value); }
    public bool SimpleBootUpMaster { get => _simpleBootUpMaster; set => Set(ref _simpleBootUpMaster, value); }
    public uint NrOfRxPdo { get => _nrOfRxPdo; set => Set(ref _nrOfRxPdo, value); }
    public uint NrOfTxPdo { get => _nrOfTxPdo; set => Set(ref _nrOfTxPdo, value); }
    public int CompactPdo { get => _compactPdo; set => Set(ref _compactPdo, value); }

    public IDeviceInfo Clone() => CloneUnfrozen<EdsDeviceInfo>();
}
