using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of whether the scale has a reference mark.
/// </summary>
public interface IScaleReferenceMarkParameter : IBooleanParameter
{
}
