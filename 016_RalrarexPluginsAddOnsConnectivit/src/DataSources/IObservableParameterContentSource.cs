namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// A parameter source whose value can be followed: a tile shows the device's value as it is
    /// read again.
    /// </summary>
    public interface IObservableParameterContentSource : IParameterContentSource, IObservableContentSource
    {
    }
}
