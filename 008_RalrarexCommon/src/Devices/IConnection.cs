namespace Ralrarex.Common.Devices;

/// <summary>
/// Connection between devices.
/// </summary>
public interface IConnection
{
    /// <summary>
    /// Device that leads to the connection.
    /// </summary>
    IDevice From { get; }

    /// <summary>
    /// Device from the connection.
    /// </summary>
    IDevice To { get; }
}
