using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Device model key of the refresh time (safeguard cycle time, SCT) of SRDO 3 in milliseconds.
/// </summary>
public interface ISrdo3RefreshTimeParameter : ILongParameter
{
}
