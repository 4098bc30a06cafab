using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// One wire of a connection element; no caller reads members of it yet.
/// </summary>
public class IoddConnectionWire
{
    /// <summary>
    /// Null for a wire the connection element does not hold.
    /// </summary>
    public static IoddConnectionWire CreateInstance(Iodd iodd, WireT xWire, int wireNumber)
    {
        return xWire == null ? null : new IoddConnectionWire();
    }
}
