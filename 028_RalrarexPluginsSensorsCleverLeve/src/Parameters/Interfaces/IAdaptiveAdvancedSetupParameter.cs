using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of a switch's advanced setup of the adaptive trigger.
/// </summary>
public interface IAdaptiveAdvancedSetupParameter : IBooleanParameter
{
}
