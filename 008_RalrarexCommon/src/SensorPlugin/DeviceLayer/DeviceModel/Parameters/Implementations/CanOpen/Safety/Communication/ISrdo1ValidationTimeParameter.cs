using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Device model key of the validation time (SRVT) of SRDO 1: the safety setup lists it among the
/// SRDO's communication parameters, which it shows without activation.
/// </summary>
public interface ISrdo1ValidationTimeParameter : ILongParameter
{
}
