namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Identity of a CAN channel: its name, an id made of its interface's id and its index, and the
/// index of the channel on its interface.
/// </summary>
public class CanChannelIdentity : Identity
{
    public CanChannelIdentity(string name, string uniqueId, int index)
        : base(name, uniqueId)
    {
        Index = index;
    }

    public int Index { get; }
}
