using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of an output's start-up level.
/// </summary>
public interface IStartupStateParameterBase : IStateParameter
{
}
