
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 2's output type.
/// </summary>
public interface ISwitch2OutputSettingsParameter : ISwitchOutputSettingsParameter
{
}
