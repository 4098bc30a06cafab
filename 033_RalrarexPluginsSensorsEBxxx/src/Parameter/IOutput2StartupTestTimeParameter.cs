namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 2's start-up test time.
/// </summary>
public interface IOutput2StartupTestTimeParameter : IOutputStartupTestTimeParameter
{
}
