
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Device model key of switch 1's advanced mode.
/// </summary>
public interface ISwitch1AdvancedModeParameter : ISwitchAdvancedModeParameter
{
}
