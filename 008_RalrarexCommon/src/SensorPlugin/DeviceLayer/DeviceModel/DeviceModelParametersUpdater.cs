using System.Threading.Tasks;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Reads all parameters of the model from the device again (after a routine that changed them on
/// the device), each through its sync engine, off the caller's thread.
/// </summary>
public class DeviceModelParametersUpdater : IDeviceModelParametersUpdater
{
    public Task UpdateAllParameters(IDeviceModel deviceModel)
    {
        return Task.Run(() =>
        {
            foreach (var parameter in deviceModel.GetAllParameters())
            {
                parameter.ForceUpdate();
            }
        });
    }
}
