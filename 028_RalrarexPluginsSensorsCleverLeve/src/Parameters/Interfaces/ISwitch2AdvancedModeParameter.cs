using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 2's advanced mode.
/// </summary>
public interface ISwitch2AdvancedModeParameter : ISwitchAdvancedModeParameter
{
}
