/*
 * Returns the sdl_core profile that matches a device's identity data.
 */
using Ralrarex.Common.Import.Sdl.Loader.V1;
using Ralrarex.Common.Sdl.Devices;

namespace Ralrarex.Common.Sdl.Import.Loader;

public interface ISdlProfileProvider
{
    sdl_core LoadProfile(IDeviceInfo deviceInfo);
}
