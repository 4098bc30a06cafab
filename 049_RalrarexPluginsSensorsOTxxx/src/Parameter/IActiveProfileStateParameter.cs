using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter;

/// <summary>
/// Device model key and typed access for <see cref="ActiveProfileStateParameter"/>.
/// </summary>
public interface IActiveProfileStateParameter : ILongParameter
{
}
