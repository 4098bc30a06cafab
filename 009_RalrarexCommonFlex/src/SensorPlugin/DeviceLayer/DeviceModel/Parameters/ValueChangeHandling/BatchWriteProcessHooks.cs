/*
 * Collects callbacks for three batch-write phases (initializing, after download and finished) and
 * runs a phase's list in registration order when its On method is called. Each callback is awaited
 * before the next starts, and an exception stops the rest of that phase.
 */
namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class BatchWriteProcessHooks : IBatchWriteProcessHooks
    {
        /// <summary>
        /// The lists are never cleared, so calling a phase method again reruns every callback
        /// registered so far.
        /// </summary>
        private readonly List<Func<Task>> _afterDownloadTasks = new();
        private readonly List<Func<Task>> _finishTasks = new();
        private readonly List<Func<Task>> _initTasks = new();

        public async Task OnInitializing()
        {
            // Registering a callback for this same phase from inside a running callback changes
            // the list during the foreach, and List<T> then throws InvalidOperationException.
            foreach (var initTask in _initTasks)
            {
                await initTask();
            }
        }

        public async Task OnDownloaded()
        {
            foreach (var downloadTasks in _afterDownloadTasks)
            {
                await downloadTasks();
            }
        }

        public async Task OnFinished()
        {
            foreach (var finishTask in _finishTasks)
            {
                await finishTask();
            }
        }

        public void AddInitializationTask(Func<Task> task)
        {
            _initTasks.Add(task);
        }

        public void AddInitializationAction(Action action)
        {
            // Wraps the synchronous action in a delegate that returns an already completed task,
            // so it can sit in the same list as async callbacks and keep its place in the order.
            _initTasks.Add(() =>
            {
                action();
                return Task.CompletedTask;
            });
        }

        public void AddAfterDownloadTask(Func<Task> task)
        {
            _afterDownloadTasks.Add(task);
        }

        public void AddAfterDownloadAction(Action action)
        {
            _afterDownloadTasks.Add(() =>
            {
                action();
                return Task.CompletedTask;
            });
        }

        public void AddFinishingTask(Func<Task> task)
        {
            _finishTasks.Add(task);
        }

        public void AddFinishingAction(Action action)
        {
            _finishTasks.Add(() =>
            {
                action();
                return Task.CompletedTask;
            });
        }
    }
}
