using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Device model key and typed access for <see cref="Srdo1SignatureParameter"/>.
/// </summary>
public interface ISrdo1SignatureParameter : ILongParameter
{
}
