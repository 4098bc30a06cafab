namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 1's start-up state.
/// </summary>
public interface IOutput1StartupHoldStateParameter : IOutputStartupHoldStateParameter
{
}
