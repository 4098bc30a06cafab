/*
 * Asynchronously builds a sensor for a port from its device info.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices.IoLink;

public interface IIoLinkSensorFactory
{
    Task<IIoLinkSensor> CreateSensor(IIoLinkPort port, DeviceInfo deviceInfo);
}
