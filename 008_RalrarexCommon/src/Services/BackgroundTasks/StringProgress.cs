using System;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    /// <summary>
    /// Progress reported as text, e.g. the step a command is at; the last text stays readable.
    /// </summary>
    public class StringProgress : IProgress<string>, IProgressType
    {
        public event EventHandler<string> ProgressChanged;

        public string Progress { get; private set; }

        public void Report(string value)
        {
            Progress = value;
            ProgressChanged?.Invoke(this, value);
        }
    }
}
