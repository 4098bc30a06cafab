/*
 * An observable content source backed by an ISignal, holding the source it replaces and whether
 * IsPdiSignal holds.
 */
using Ralrarex.Common.Signals;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    public interface ISignalContentSource : IObservableContentSource
    {
        ISignal Signal { get; }
        ITileContentSource ReplacedSource { get; set; }
        bool IsPdiSignal { get; }
    }
}
