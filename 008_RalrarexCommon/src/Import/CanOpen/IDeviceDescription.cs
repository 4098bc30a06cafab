/*
 * Read-only view of a parsed EDS or DCF file, with one member per file section plus an
 * ObjectDictionary of objects keyed by their integer index.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

public interface IDeviceDescription
{
    DeviceDescriptionType Type { get; }
    IDescriptionFileInfo DescriptionFileInfo { get; }
    IDeviceInfo DeviceInfo { get; }
    IObjectSection MandatoryObjects { get; }
    IObjectSection OptionalObjects { get; }
    IObjectSection ManufacturerObjects { get; }
    DummyUsage DummyUsage { get; }
    Comments Comments { get; }
    IDictionary<int, IEdsObject> ObjectDictionary { get; }
}
