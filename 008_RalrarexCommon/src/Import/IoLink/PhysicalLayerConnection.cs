/*
 * Builds a read-only description of one physical connection from a loaded connection element. The
 * constructor does all the work: it collects the referenced product ids, resolves the description
 * text and symbol image through the Iodd object, and creates the wires. Only the lists stay open
 * to change afterwards.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.IoLink;

public class PhysicalLayerConnection
{
    public PhysicalLayerConnection(Iodd iodd, Loader.V1_1_3.ConnectionT xConnection)
    {
        foreach (Loader.V1_1_3.ProductRefT productRef in xConnection.ProductRef.SaveIterate())
        {
            RefProductIds.Add(productRef.productId);
        }

        Description = iodd.ReadValue(xConnection.Description);
        ConnectionSymbol = iodd.ReadAssetValue(xConnection.connectionSymbol);

        // Each of the nine wire slots is created with its own position number, tried in ascending
        // order, so the list keeps wires in slot order.
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire1, 1));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire2, 2));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire3, 3));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire4, 4));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire5, 5));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire6, 6));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire7, 7));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire8, 8));
        Wires.AddIfNotNull(IoddConnectionWire.CreateInstance(iodd, xConnection.Wire9, 9));
    }

    public string                    Description      { get; }
    public List<string>              RefProductIds    { get; } = new();
    public List<IoddConnectionWire>  Wires            { get; } = new();
    public BitmapImage?              ConnectionSymbol { get; }
}
