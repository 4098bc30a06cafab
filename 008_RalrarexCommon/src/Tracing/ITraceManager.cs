/*
 * Disposable registry of traces keyed by a context object: it creates a typed trace with a buffer
 * size over one or more observables, and it can look up, remove and test for a trace.
 */
using System;

namespace Ralrarex.Common.Tracing
{
    public interface ITraceManager : IDisposable
    {
        ITrace<TEvent> CreateTrace<TEvent>(int bufferSize, object context, params IObservable<TEvent>[] observable) where TEvent : class;
        ITrace<TEvent> GetTrace<TEvent>(object context);
        void RemoveTrace(object context);
        bool TraceExists(object context);
    }
}
