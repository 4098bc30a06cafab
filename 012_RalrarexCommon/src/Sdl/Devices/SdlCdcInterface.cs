using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Import.Loader;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// An SDL device on its own USB CDC port (a virtual COM port): the device is the line's only node,
/// connected with the line (a line whose device does not answer is closed again), so no other
/// device is added to it.
/// </summary>
public class SdlCdcInterface : SdlInterface
{
    public SdlCdcInterface(IDeviceConnection connection, IEnumerable<ISdlProfileProvider> profileProviders)
        : base(connection, profileProviders)
    {
    }

    public override async Task Connect()
    {
        await base.Connect();
        try
        {
            await ConnectDevice(DefaultNodeId);
        }
        catch
        {
            // The port is let go, so that a retry can open it again.
            await Disconnect();
            throw;
        }
    }
}
