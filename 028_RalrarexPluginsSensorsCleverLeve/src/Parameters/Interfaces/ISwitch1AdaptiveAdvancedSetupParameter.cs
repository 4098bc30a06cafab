
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 1's advanced setup of the adaptive trigger.
/// </summary>
public interface ISwitch1AdaptiveAdvancedSetupParameter : IAdaptiveAdvancedSetupParameter
{
}
