/*
 * Stores each reported value in Progress before raising ProgressChanged, so a handler that reads
 * Progress sees the new value; the value is never clamped.
 */
using System;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    /// <summary>
    /// Progress reported in percent.
    /// </summary>
    public class PercentageProgress : IProgress<double>, IProgressType
    {
        public event EventHandler<double> ProgressChanged;

        public double Progress { get; private set; }

        public void Report(double value)
        {
            Progress = value;
            ProgressChanged?.Invoke(this, value);
        }
    }
}
