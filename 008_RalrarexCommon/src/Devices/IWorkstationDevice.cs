namespace Ralrarex.Common.Devices;

/// <summary>
/// Interface for the workstation device.
/// </summary>
/// <seealso cref="IDevice" />
public interface IWorkstationDevice : IDevice
{
    /// <summary>
    /// Workstation display name, separate from Identity.Name.
    /// </summary>
    string Name { get; }
}
