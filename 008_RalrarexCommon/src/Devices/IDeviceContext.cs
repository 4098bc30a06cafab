/*
 * Bundles a device with its description and connection parameters; Close ends the context
 * asynchronously.
 */
namespace Ralrarex.Common.Devices
{
    public interface IDeviceContext
    {
        IDevice Device { get; }

        DeviceDescription Description { get; }

        IDeviceConnectionParameters ConnectionParameters { get; }

        Task Close();
    }
}
