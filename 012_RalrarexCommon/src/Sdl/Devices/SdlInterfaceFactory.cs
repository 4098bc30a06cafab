using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Import.Loader;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// Builds SDL interfaces for the connections of SDL lines: a device found on its USB port gets
/// its USB CDC interface, a serial port given with a baud rate an interface whose devices the user
/// connects.
/// </summary>
public class SdlInterfaceFactory : IConnectedDeviceFactory
{
    private readonly IEnumerable<ISdlProfileProvider> _profileProviders;

    public SdlInterfaceFactory(IEnumerable<ISdlProfileProvider> profileProviders)
    {
        _profileProviders = profileProviders;
    }

    public bool CanCreateFor(IDeviceConnection connection)
    {
        return connection is ISdlDeviceConnection;
    }

    public IDevice Create(IDeviceConnection connection)
    {
        return connection.ConnectionParameters is UsbComPortParameters
            ? new SdlCdcInterface(connection, _profileProviders)
            : new SdlInterface(connection, _profileProviders);
    }
}
