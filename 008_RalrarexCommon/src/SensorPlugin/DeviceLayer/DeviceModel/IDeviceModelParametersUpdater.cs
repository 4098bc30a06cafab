/*
 * Updates all parameters of a given device model asynchronously.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

public interface IDeviceModelParametersUpdater
{
    Task UpdateAllParameters(IDeviceModel deviceModel);
}
