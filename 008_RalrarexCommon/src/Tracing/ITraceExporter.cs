/*
 * Exports trace data as text to a TextWriter, offers a suggested file name and a flag saying
 * whether export is possible, and has two export methods, one of which takes a delimiter.
 */
using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Common.Tracing
{
    public interface ITraceExporter
    {
        string SuggestedFileName { get; }
        bool CanExport { get; }
        Task ExportAsync(TextWriter textWriter, string delimiter);
        Task ExportAsyncAsc(TextWriter textWriter);
    }
}
