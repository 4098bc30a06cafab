using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// The newest description file of each device of one vendor, by device id.
/// </summary>
public class IoddVendorIndex
{
    public Dictionary<int, IoddIndexInfo> Devices { get; } = new();
    public string VendorName { get; set; }
}
