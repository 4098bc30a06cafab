using System.Threading.Tasks;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen.Lss;

/// <summary>
/// LSS service on channel level, addressing a device by its LssAddress.
/// </summary>
public interface ICanOpenChannelLssService
{
    /// <summary>
    /// Configures and stores a new configuration of a CAN device.
    /// </summary>
    /// <param name="lssAddress"></param>
    /// <param name="newNodeId"></param>
    /// <param name="newBaudRate"></param>
    void Configure(LssAddress lssAddress, byte? newNodeId = null, BaudRate? newBaudRate = null);

    Task ConfigureAsync(LssAddress lssAddress, byte? newNodeId = null, BaudRate? newBaudRate = null);
}
