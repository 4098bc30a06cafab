
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 2's upper window point.
/// </summary>
public interface ISwitch2WindowMaxParameter : ISwitchTriggerParameter
{
}
