namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    /// <summary>
    /// A panel that reads or writes one device parameter by index and sub-index.
    /// </summary>
    public interface IReadWriteParameterViewModel
    {
    }
}
