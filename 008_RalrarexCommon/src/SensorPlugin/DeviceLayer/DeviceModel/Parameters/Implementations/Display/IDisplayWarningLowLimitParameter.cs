using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

/// <summary>
/// Device model key and typed access for <see cref="DisplayWarningLowLimitParameter"/>.
/// </summary>
public interface IDisplayWarningLowLimitParameter : IFloatParameter
{
}
