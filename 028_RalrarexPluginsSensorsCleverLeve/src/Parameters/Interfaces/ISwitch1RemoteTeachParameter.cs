
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 1's teach by remote.
/// </summary>
public interface ISwitch1RemoteTeachParameter : ISwitchRemoteTeachParameter
{
}
