namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 2's start-up hold time.
/// </summary>
public interface IOutput2StartupHoldTimeParameter : IOutputStartupHoldTimeParameter
{
}
