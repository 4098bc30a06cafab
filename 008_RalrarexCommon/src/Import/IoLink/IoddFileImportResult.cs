using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Outcome of importing several IODD files: the files that failed, how many were rejected as
    /// the same or an older release than the installed one, and how many installed ones the
    /// imported replaced.
    /// </summary>
    public class IoddFileImportResult
    {
        public List<string> ImportFailedFiles { get; } = new();

        public int FailedImportCount => ImportFailedFiles.Count;

        public int RejectedCount { get; set; }

        public int ReplacedCount { get; set; }
    }
}
