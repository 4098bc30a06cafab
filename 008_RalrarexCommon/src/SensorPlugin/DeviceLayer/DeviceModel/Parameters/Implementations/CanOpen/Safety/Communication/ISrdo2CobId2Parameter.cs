using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Device model key of the COB-ID of the inverted frame of SRDO 2.
/// </summary>
public interface ISrdo2CobId2Parameter : ILongParameter
{
}
