using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the eccentricity compensation mode.
/// </summary>
public interface IEccentricityConcentrationModeParameter : ILongParameter
{
}
