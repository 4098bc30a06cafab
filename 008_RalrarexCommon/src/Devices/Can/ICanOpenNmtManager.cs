namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Keeps one NMT manager per channel and shares it between devices on that channel.
/// </summary>
public interface ICanOpenNmtManager
{
    /// <summary>
    /// Returns the NMT manager for a specific CAN Channel.
    /// Creates a new Manager, if the Channel is not yet registered.
    /// </summary>
    /// <param name="canChannel"></param>
    /// <returns></returns>
    ICanOpenChannelNmtManager GetNmtManagerForChannel(ICanChannel canChannel);

    /// <summary>
    /// Registers a CAN Channel. This will create a new NMT manager unless one exists before
    /// (i.e. for another device connected to that channel).
    /// </summary>
    /// <param name="canChannel"></param>
    void RegisterChannel(ICanChannel canChannel);

    /// <summary>
    /// Deregisters a CAN Channel. When the last reference to the Manager for that channel is removed,
    /// the NMT Manager is destroyed.
    /// </summary>
    /// <param name="canChannel"></param>
    void DeregisterChannel(ICanChannel canChannel);
}
