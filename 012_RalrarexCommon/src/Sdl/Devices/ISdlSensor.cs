/*
 * Sensor contract that exposes its client and accepts an sdl_core profile, plus read-only identity
 * data for a node: vendor, profile, product and variant ids, serial number and name.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.Sdl.Loader.V1;

namespace Ralrarex.Common.Sdl.Devices;

public interface ISdlSensor: ISensor
{
    public ISdlClient Client { get; }

    void SetProfile(sdl_core profile);
}


public interface IDeviceInfo
{
    public int NodeId { get;  }
    public uint VendorId { get;  }
    public uint ProfileId { get;  }
    public uint ProductId { get;  }
    public uint ProductVariantId { get;  }
    public string SerialNumber { get;  }
    public string ProductName { get; }
    
}
