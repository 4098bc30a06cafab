/*
 * Builds the signal metadata for one observable content source.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData
{
    public interface ISignalMetaDataFactory
    {
        ISignalMetaData Create(IObservableContentSource source);
    }
}
