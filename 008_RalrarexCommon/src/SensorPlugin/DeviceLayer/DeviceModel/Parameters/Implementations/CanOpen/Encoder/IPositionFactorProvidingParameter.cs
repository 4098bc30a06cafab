using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// Gives the position values of an encoder their factor and number format.
/// </summary>
public interface IPositionFactorProvidingParameter : IFactorProvidingParameter, INumberFormatProvidingParameter
{
}
