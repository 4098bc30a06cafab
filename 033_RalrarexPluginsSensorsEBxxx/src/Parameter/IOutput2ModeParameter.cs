namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 2's mode.
/// </summary>
public interface IOutput2ModeParameter : IOutputModeParameter
{
}
