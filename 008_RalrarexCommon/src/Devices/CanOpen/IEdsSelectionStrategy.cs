/*
 * Chooses a single device description out of a collection of candidates.
 */
using System.Collections.Generic;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen;

public interface IEdsSelectionStrategy
{
    IDeviceDescription Select(IEnumerable<IDeviceDescription> edsCollection);
}
