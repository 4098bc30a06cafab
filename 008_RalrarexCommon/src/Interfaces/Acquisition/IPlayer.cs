/*
 * Controls playback of T values to registered observers, with play, pause and replay flags, a
 * settable rate in samples per second and a measure length, plus pause, resume, replay toggle and
 * seek steps.
 */
using System;

namespace Ralrarex.Common.Interfaces.Acquisition
{
    public interface IPlayer<T>
    {
        int SamplePerSecond { get; set; }
        bool IsPlay { get; }
        bool IsPause { get; }
        bool IsReplay { get; }
        int MeasureLength { get; set; }

        void RegisterObserver(IObserver<T> observer);
        void UnregisterObserver(IObserver<T> observer);
        void UnregisterAllObserver();

        void Start();
        void Stop();
        void Pause();
        void Resuming();
        void ToggleReplay();
        void SeekForward();
        void SeekBackward();
    }
}
