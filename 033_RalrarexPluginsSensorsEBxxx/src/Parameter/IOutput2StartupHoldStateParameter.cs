namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 2's start-up state.
/// </summary>
public interface IOutput2StartupHoldStateParameter : IOutputStartupHoldStateParameter
{
}
