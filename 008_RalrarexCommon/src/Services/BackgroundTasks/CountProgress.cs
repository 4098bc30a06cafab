using System;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    /// <summary>
    /// Progress reported as "done of total" items, e.g. 3 of 10 parameters written.
    /// </summary>
    public class CountProgress : IProgress<Tuple<int, int>>, IProgressType
    {
        public event EventHandler<Tuple<int, int>> ProgressChanged;

        public int Progress { get; private set; }

        public int Total { get; private set; }

        public void Report(Tuple<int, int> value)
        {
            Progress = value.Item1;
            Total = value.Item2;
            ProgressChanged?.Invoke(this, value);
        }
    }
}
