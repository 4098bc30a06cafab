namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of an output's start-up hold time.
/// </summary>
public interface IOutputStartupHoldTimeParameter : IOutputTimeParameter
{
}
