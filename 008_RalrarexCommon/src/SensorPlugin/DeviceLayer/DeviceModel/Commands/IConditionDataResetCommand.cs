using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

/// <summary>
/// Device model key and typed access for <see cref="ConditionDataResetCommand"/>.
/// </summary>
public interface IConditionDataResetCommand : IDeviceCommand
{
}
