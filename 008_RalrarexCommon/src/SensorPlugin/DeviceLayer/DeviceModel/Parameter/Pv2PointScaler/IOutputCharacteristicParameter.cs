using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Pv2PointScaler;

/// <summary>
/// Device model key and typed access for <see cref="OutputCharacteristicParameter"/>.
/// </summary>
public interface IOutputCharacteristicParameter : IStateParameter
{
}
