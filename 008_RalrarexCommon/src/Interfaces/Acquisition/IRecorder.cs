/*
 * Recorder that receives T values as an IObserver, with start, stop, pause and resume controls.
 */
using System;

namespace Ralrarex.Common.Interfaces.Acquisition
{
    public interface IRecorder<in T> : IObserver<T>
    {
        bool IsRecord { get; }
        bool IsPause { get; }

        void Start();

        void Stop();

        void Pause();

        void Resuming();
    }
}
