namespace Ralrarex.Common.Devices;

/// <summary>
/// A device factory that needs its driver to connect to a device.
/// </summary>
public interface IRequireConnectDriver : IRequireDriver
{
}
