namespace Ralrarex.Common.Devices;

/// <summary>
/// UniqueId identifies a device; Name is for display only.
/// </summary>
public interface IIdentity
{
    /// <summary>
    /// Gets the name of this instance.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the unique identifier of this instance.
    /// </summary>
    string UniqueId { get; }
}
