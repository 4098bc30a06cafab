namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 1's start-up test time.
/// </summary>
public interface IOutput1StartupTestTimeParameter : IOutputStartupTestTimeParameter
{
}
