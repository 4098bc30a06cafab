using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Device model key and typed access for <see cref="Srdo3InformationDirectionParameter"/>.
/// </summary>
public interface ISrdo3InformationDirectionParameter : ILongParameter
{
}
