using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="ConversionTimeParameter"/>.
/// </summary>
public interface IConversionTimeParameter : ILongParameter
{
}
