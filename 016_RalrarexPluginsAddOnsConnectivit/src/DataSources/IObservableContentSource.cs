/*
 * A tile content source whose values can be observed as typed samples, either as a stream that
 * reports its sampling interval or as a plain observable.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using System.ComponentModel;
using System.Reactive;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    public interface IObservableContentSource : ITileContentSource, INotifyPropertyChanged, IHaveMetaData
    {
        ISampledObservable<Sample<TContent>> Sample<TContent>();
        Ralrarex.Common.Interfaces.IObservable<Sample<TContent>> GetObservable<TContent>();
    }
}
