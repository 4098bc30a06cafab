namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 1's start-up hold time.
/// </summary>
public interface IOutput1StartupHoldTimeParameter : IOutputStartupHoldTimeParameter
{
}
