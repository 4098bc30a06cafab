using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Of several descriptions of a device, takes the one of the highest revision number, and of those
/// the latest modified; null when there is none.
/// </summary>
public class LatestEdsSelectionStrategy : IEdsSelectionStrategy
{
    public IDeviceDescription Select(IEnumerable<IDeviceDescription> edsCollection)
    {
        return edsCollection
            .OrderByDescending(e => e.DeviceInfo.RevisionNumber)
            .ThenByDescending(e => e.DescriptionFileInfo.ModificationTimeStamp)
            .FirstOrDefault();
    }
}
