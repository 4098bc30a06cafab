/*
 * Contract for watching a Task: it mirrors the task's status and completion flags, exposes
 * progress, raises IsDone and property-change notifications, and is started through
 * StartObserving.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    public interface ITaskObserver : INotifyPropertyChanged
    {
        event EventHandler IsDone;
        IProgressType Progress { get; }
        bool IsCompleted { get; }
        bool IsCanceled { get; }
        bool IsFaulted { get; }
        TaskStatus Status { get; }

        Task StartObserving();
    }
}
