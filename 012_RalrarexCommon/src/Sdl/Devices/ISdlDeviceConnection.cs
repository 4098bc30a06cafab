using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// Connection to an SDL line; ConnectAsync hands back its ISdlApi.
/// </summary>
public interface ISdlDeviceConnection : IDeviceConnection
{
}
