using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms;

/// <summary>
/// Device model key and typed access for <see cref="WorkingDistanceHistoryResetCommand"/>.
/// </summary>
public interface IWorkingDistanceHistoryResetCommand : IDeviceCommand
{
}
