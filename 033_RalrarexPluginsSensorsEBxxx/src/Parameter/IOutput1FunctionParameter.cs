namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 1's function.
/// </summary>
public interface IOutput1FunctionParameter : IOutputFunctionParameter
{
}
