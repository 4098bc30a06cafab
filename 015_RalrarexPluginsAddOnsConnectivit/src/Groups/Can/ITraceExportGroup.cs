/*
 * Holds the exporter for the current trace; it may be null.
 */
using Ralrarex.Common.Tracing;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public interface ITraceExportGroup
    {
        ITraceExporter? TraceExporter { get; set; }
    }
}
