namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 1's mode.
/// </summary>
public interface IOutput1ModeParameter : IOutputModeParameter
{
}
