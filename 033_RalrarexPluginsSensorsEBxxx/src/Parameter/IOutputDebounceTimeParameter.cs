namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the outputs' debounce time.
/// </summary>
public interface IOutputDebounceTimeParameter : IOutputTimeParameter
{
}
