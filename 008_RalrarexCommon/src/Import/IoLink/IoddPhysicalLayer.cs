using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// The physical layer of a device description: its transmission rate and its connections, each
/// for the device variants it names (a connection that names none is for every variant).
/// </summary>
public class IoddPhysicalLayer
{
    private readonly List<PhysicalLayerConnection> _connections;

    public IoddPhysicalLayer(Iodd iodd, PhysicalLayerT xPhysicalLayer)
    {
        Bitrate = xPhysicalLayer.bitrate.ToString();
        _connections = xPhysicalLayer.Connection.SaveIterate().Select(c => new PhysicalLayerConnection(iodd, c)).ToList();
    }

    /// <summary>
    /// "COM1", "COM2", "COM3" or "COMx".
    /// </summary>
    public string Bitrate { get; }

    public IEnumerable<PhysicalLayerConnection> GetConnections(string productId)
    {
        return _connections.Where(c => c.RefProductIds.Count == 0 || c.RefProductIds.Contains(productId));
    }
}
