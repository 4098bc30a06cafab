using System;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    /// <summary>
    /// A count progress of a known total that advances by one item at a time.
    /// </summary>
    public class IncrementalCountProgress : CountProgress
    {
        public IncrementalCountProgress(int total)
        {
            Report(Tuple.Create(0, total));
        }

        public void Increment()
        {
            Report(Tuple.Create(Progress + 1, Total));
        }
    }
}
