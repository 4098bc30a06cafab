using System;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// A value given relative to the node ID ("$NODEID+0x180"): the node ID plus the offset.
/// </summary>
public class NodeIdOffsetFunction : IValueFunction<int, long>
{
    public NodeIdOffsetFunction(long offset)
    {
        Offset = offset;
    }

    public long Offset { get; }

    public long GetValue(int nodeId) => nodeId + Offset;

    public object GetValue(object parameter) => GetValue(Convert.ToInt32(parameter));
}
