// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Describes one device kind and creates connections for it.
    /// </summary>
    public interface IDeviceFactory
    {
        DeviceDescription Description { get; }

        /// <summary>
        /// Starting parameter set, of the type CreateConnection accepts.
        /// </summary>
        IDeviceConnectionParameters GetDefaultParameters();
        
        IDeviceConnection CreateConnection(IDeviceConnectionParameters connectionParameters);
    }
}
