using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.PF20x
{
    /// <summary>
    /// The PF20x device models, as the documents and groups name them.
    /// </summary>
    public interface IPF20xDeviceModel : IDeviceModel
    {
    }
}
