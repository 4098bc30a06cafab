
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Device model key of switch 2's advanced mode.
/// </summary>
public interface ISwitch2AdvancedModeParameter : ISwitchAdvancedModeParameter
{
}
