using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.OTxxx.Commands;

/// <summary>
/// Device model key and typed access for <see cref="LongRangeProfileCommand"/>.
/// </summary>
public interface ILongRangeProfileCommand : IDeviceCommand
{
}
