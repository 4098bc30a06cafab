
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 2's teach by remote.
/// </summary>
public interface ISwitch2RemoteTeachParameter : ISwitchRemoteTeachParameter
{
}
