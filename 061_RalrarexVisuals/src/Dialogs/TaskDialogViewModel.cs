using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Services.BackgroundTasks;
using Caliburn.Micro;

namespace Ralrarex.Visuals.Dialogs
{
    /// <summary>
    /// A dialog that shows the progress text of a running task and closes with true once the task
    /// has ended. "Continue in background" (when offered) or closing the window ends it with false
    /// while the task runs on; with DisableClosingFromUi the window cannot be closed before the task
    /// ends.
    /// </summary>
    public class TaskDialogViewModel : Screen
    {
        private readonly StringProgress _progress;
        private readonly Task _task;
        private string _progressText;

        public TaskDialogViewModel(string title, string message, StringProgress progress, Task task, bool canRunInBackground = true)
        {
            DisplayName = title;
            Message = message;
            CanRunInBackground = canRunInBackground;
            _progress = progress;
            _task = task;
            _progressText = progress?.Progress;
            if (_progress != null)
            {
                _progress.ProgressChanged += ProgressOnProgressChanged;
            }

            _task.ContinueWith(_ => Execute.OnUIThreadAsync(() => TryCloseAsync(true)), TaskScheduler.Default);
        }

        public string Message { get; }

        public bool CanRunInBackground { get; }

        public bool DisableClosingFromUi { get; set; }

        public string ProgressText
        {
            get => _progressText;
            private set => Set(ref _progressText, value);
        }

        public Task RunInBackground()
        {
            return TryCloseAsync(false);
        }

        public override Task<bool> CanCloseAsync(CancellationToken cancellationToken = default)
        {
            return Task.FromResult(!DisableClosingFromUi || _task.IsCompleted);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (close && _progress != null)
            {
                _progress.ProgressChanged -= ProgressOnProgressChanged;
            }

            return base.OnDeactivateAsync(close, cancellationToken);
        }

        private void ProgressOnProgressChanged(object sender, string e)
        {
            ProgressText = e;
        }
    }
}
