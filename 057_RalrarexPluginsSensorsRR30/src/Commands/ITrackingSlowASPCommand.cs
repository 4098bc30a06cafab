using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.RR30.Commands;

/// <summary>
/// Device model key of <see cref="TrackingSlowASPCommand"/>.
/// </summary>
public interface ITrackingSlowASPCommand : IDeviceCommand
{
}
