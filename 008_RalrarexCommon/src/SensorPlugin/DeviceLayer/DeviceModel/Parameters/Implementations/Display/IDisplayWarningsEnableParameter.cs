using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

/// <summary>
/// Device model key and typed access for <see cref="DisplayWarningsEnableParameter"/>.
/// </summary>
public interface IDisplayWarningsEnableParameter : IStateParameter
{
}
