namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of output 2's function.
/// </summary>
public interface IOutput2FunctionParameter : IOutputFunctionParameter
{
}
