using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="ConcentrationConductivityUnitDescriptorParameter"/>.
/// </summary>
public interface IConcentrationConductivityUnitDescriptorParameter : ILongParameter, IUnitProvidingParameter
{
}
