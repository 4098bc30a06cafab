/*
 * Trace contracts: a disposable non-generic trace that gives a count, a running flag and a Stop
 * call, and a typed trace that adds its history, subscription, a combined call taking a subscribe
 * function that returns history and subscription together, and the first event.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Tracing
{
    public interface ITrace<TEvent> : ITrace
    {
        List<TEvent> GetHistory();

        IDisposable Subscribe(IObserver<TEvent> observer);

        (List<TEvent>, IDisposable) GetHistoryAndSubscribe(Func<IObservable<TEvent>, IDisposable> subscribeFunc);

        TEvent FirstEvent { get; }
    }

    public interface ITrace : IDisposable
    {
        int Count { get; }
        bool Running { get; }
        void Stop();
    }
}
