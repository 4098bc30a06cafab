using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the scale's outer diameter.
/// </summary>
public interface IScaleOuterDiameterParameter : IFloatParameter
{
}
