using System.ComponentModel.DataAnnotations;

namespace Ralrarex.Common.Devices;

/// <summary>
/// Interface for device factories that require a driver to be installed in the operating system and the host application itself before they can be used.
/// </summary>
public interface IRequireDriver
{
    /// <summary>
    /// Link to the document/website from wich the driver can be downloaded.
    /// </summary>
    string DriverSource { get; }

    /// <summary>
    /// Returns a bool value indicating if the driver is installed in the operating system and the host application itself.
    /// </summary>
    bool IsDriverInstalled();
}
