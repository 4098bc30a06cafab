using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the scale's nominal pole pitch.
/// </summary>
public interface IScaleNominalPolePitchParameter : IFloatParameter
{
}
