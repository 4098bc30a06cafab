using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Media;

/// <summary>
/// The medium a flow sensor measures in, chosen from the device's states.
/// </summary>
public interface IMediaParameter : ILongParameter
{
}
