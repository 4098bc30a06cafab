using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.PADxx;

/// <summary>
/// The PADxx device models, as the documents and groups name them.
/// </summary>
public interface IPADxxDeviceModel : IDeviceModel
{
}
