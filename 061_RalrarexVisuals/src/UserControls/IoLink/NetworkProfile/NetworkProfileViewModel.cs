/*
 * Collects one device variant's network data from an IODD for display: its name, the
 * physical-layer bitrate, a connection symbol and the connection wires. If the IODD, the variant
 * or its product ids are missing, construction stops early and leaves Wires empty. IsValid reports
 * whether there is any symbol or wire to show.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.IoLink.NetworkProfile;

public class NetworkProfileViewModel : PropertyChangedBase
{
    public NetworkProfileViewModel(Iodd iodd, DeviceVariantT deviceVariant)
    {
        // Created before the early returns, so Wires, WiresExist and IsValid work even when
        // nothing is loaded.
        Wires = new List<IoddConnectionWire>();

        if (iodd == null || deviceVariant == null)
            return;

        var productIds = deviceVariant.productId;
        Name = iodd.ReadValue(deviceVariant.Name);

        if (productIds == null)
            return;

        var connections = iodd.PhysicalLayer?.GetConnections(productIds)?.ToList();
        Bitrate = iodd.PhysicalLayer?.Bitrate;

        foreach (var connection in connections.SaveIterate())
        {
            // The symbol is taken from the first connection that has one, while the wires of all
            // connections are concatenated.
            ConnectionSymbol ??= connection.ConnectionSymbol;
            Wires.AddRange(connection.Wires);
        }
    }

    public string BitrateToolTip =>
        "COM1:\nSDCI communication mode with transmission rate of 4,8 kbit/s\n" +
        "COM2:\nSDCI communication mode with transmission rate of 38,4 kbit/s\n" +
        "COM3:\nSDCI communication mode with transmission rate of 230,4 kbit/s\n" +
        "COMx:\none out of three possible SDCI communication modes COM1, COM2, or COM3";
    public string Bitrate { get; }

    public string Name { get; }
    public List<IoddConnectionWire> Wires { get; }
    public bool WiresExist => Wires.Count > 0;

    public ImageSource ConnectionSymbol { get; }
    public bool IsValid => ConnectionSymbol != null || Wires.Count > 0;
}
