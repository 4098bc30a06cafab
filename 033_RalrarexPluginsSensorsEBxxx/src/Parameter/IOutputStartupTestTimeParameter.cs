namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of an output's start-up test time.
/// </summary>
public interface IOutputStartupTestTimeParameter : IOutputTimeParameter
{
}
