using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// Gives the speed values of an encoder their factor and number format.
/// </summary>
public interface ISpeedSignalAttributesProvidingParameter : IFactorProvidingParameter, INumberFormatProvidingParameter
{
}
