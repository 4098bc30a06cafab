// Stands in for the ElvaRo WPF charting library's chart messages and event arguments (not
// served by any registry here).
using System;

namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// A message the chart reports about itself.
    /// </summary>
    public class ChartMessageInfo
    {
        public ChartMessageInfo(MessageSeverity severity, string description, string details, Exception internalError = null)
        {
            Severity = severity;
            Description = description;
            Details = details ?? string.Empty;
            InternalError = internalError;
        }

        public MessageSeverity Severity { get; }

        public string Description { get; }

        public string Details { get; }

        public Exception InternalError { get; }
    }

    /// <summary>
    /// Arguments of <see cref="LanneRen.AfterRendering"/>.
    /// </summary>
    public class AfterRenderingEventArgs : EventArgs
    {
    }
}
