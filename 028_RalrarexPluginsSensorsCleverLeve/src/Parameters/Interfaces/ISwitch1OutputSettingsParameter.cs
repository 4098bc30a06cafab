
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 1's output type.
/// </summary>
public interface ISwitch1OutputSettingsParameter : ISwitchOutputSettingsParameter
{
}
