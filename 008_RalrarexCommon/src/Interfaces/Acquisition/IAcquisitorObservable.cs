/*
 * Pull-style counterpart to IObserver: OnNext returns a value instead of receiving one.
 */
using System;

namespace Ralrarex.Common.Interfaces.Acquisition
{
    public interface IAcquisitorObservable<out T>
    {
        T OnNext();
        void OnCompleted();
        void OnError(Exception error);
    }
}
