using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Result of indexing an IODD folder: per vendor id the newest file of each device, and per vendor
/// id the older files that were superseded.
/// </summary>
public class InstalledIodds
{
    public InstalledIodds(Dictionary<int, IoddVendorIndex> vendors, Dictionary<int, IList<IoddIndexInfo>> supersededIodds)
    {
        Vendors = vendors;
        SupersededIodds = supersededIodds;
    }

    public Dictionary<int, IoddVendorIndex> Vendors { get; }
    public Dictionary<int, IList<IoddIndexInfo>> SupersededIodds { get; }
}
