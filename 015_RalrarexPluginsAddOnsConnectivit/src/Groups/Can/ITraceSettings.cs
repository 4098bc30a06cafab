/*
 * Trace settings a view reads and observes through PropertyChanged, plus events that hand over the
 * trace when it starts or stops.
 */
using Ralrarex.Common.Tracing;
using System;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public interface ITraceSettings<T> : INotifyPropertyChanged
    {
        event EventHandler<ITrace<T>> TraceStarted;
        event EventHandler<ITrace<T>> TraceStopped;
        bool ScrollToBottom { get; }
        bool LimitMessageCount { get; }
        int MessageCountLimit { get; }
        bool J1939Coloring { get; }
    }
}
