using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of an output's time.
/// </summary>
public interface IOutputTimeParameter : ILongParameter
{
}
