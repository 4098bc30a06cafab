using Ralrarex.Common.Interfaces;
using System;
using System.Reactive;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// An Observable wich lets you inspect its current sampling rate
    /// </summary>
    public interface ISampledObservable<out TContent> : Ralrarex.Common.Interfaces.IObservable<TContent>
    {
        /// <summary>
        /// Current interval between emitted values, readable without subscribing.
        /// </summary>
        TimeSpan SamplingInterval { get; }
    }
}
