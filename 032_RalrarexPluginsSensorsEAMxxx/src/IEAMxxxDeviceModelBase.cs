using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.EAMxxx;

/// <summary>
/// The device model of an encoder of this plugin, as its documents, groups and texts take it.
/// </summary>
public interface IEAMxxxDeviceModelBase : IDeviceModel
{
}
