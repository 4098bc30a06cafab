using System.Collections.Generic;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// A device description (EDS) or configuration (DCF) as read from its file.
/// </summary>
public class DeviceDescription : IDeviceDescription
{
    public DeviceDescriptionType Type { get; set; }
    public IDescriptionFileInfo DescriptionFileInfo { get; set; }
    public IDeviceInfo DeviceInfo { get; set; }
    public IObjectSection MandatoryObjects { get; set; }
    public IObjectSection OptionalObjects { get; set; }
    public IObjectSection ManufacturerObjects { get; set; }
    public DummyUsage DummyUsage { get; set; }
    public Comments Comments { get; set; }
    public IDictionary<int, IEdsObject> ObjectDictionary { get; set; } = new Dictionary<int, IEdsObject>();
}
