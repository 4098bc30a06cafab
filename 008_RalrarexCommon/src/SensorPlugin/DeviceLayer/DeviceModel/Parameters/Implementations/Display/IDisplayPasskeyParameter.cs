using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

/// <summary>
/// Device model key and typed access for <see cref="DisplayPasskeyParameter"/>.
/// </summary>
public interface IDisplayPasskeyParameter : ILongParameter
{
}
