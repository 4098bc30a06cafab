using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Device model key of the COB-ID of the normal frame of SRDO 1.
/// </summary>
public interface ISrdo1CobId1Parameter : ILongParameter
{
}
