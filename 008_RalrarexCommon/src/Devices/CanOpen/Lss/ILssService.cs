using System.Threading.Tasks;
using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.CanOpen.Lss;

/// <summary>
/// LSS for one device, with its address fixed at creation.
/// </summary>
public interface ILssService
{
    /// <summary>
    /// Configures and stores a new configuration of a CAN device.
    /// </summary>
    /// <param name="newNodeId"></param>
    /// <param name="newBaudRate"></param>
    void Configure(byte? newNodeId = null, BaudRate? newBaudRate = null);

    Task ConfigureAsync(byte? newNodeId = null, BaudRate? newBaudRate = null);

    /// <summary>
    /// Reports whether any node on the bus answers to this node ID.
    /// </summary>
    Task<bool> CheckNodeIdExists(byte nodeId);
}
