using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Tracing;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen
{
    /// <summary>
    /// Writes the events of a CANopen device's trace: as CSV (time since the first event, node ID,
    /// function, details and frames, as the trace shows them) or as an ASCII log of their frames,
    /// as the raw trace is written.
    /// </summary>
    public class CanOpenTraceExporter : ITraceExporter
    {
        private readonly ITrace<ICanOpenEvent> _trace;
        private readonly BaudRate _baudRate;

        public CanOpenTraceExporter(ITrace<ICanOpenEvent> trace, BaudRate baudRate)
        {
            _trace = trace;
            _baudRate = baudRate;
        }

        public string SuggestedFileName => $"CANopen trace {DateTime.Now:yyyy-MM-dd HH-mm-ss}";

        public bool CanExport => _trace.Count > 0;

        public async Task ExportAsync(TextWriter textWriter, string delimiter)
        {
            var events = _trace.GetHistory();
            await CanRawTraceExporter.WriteCsvLineAsync(textWriter, delimiter, "Baud rate", _baudRate.GetDescription());
            await CanRawTraceExporter.WriteCsvLineAsync(textWriter, delimiter, "Time", "Node ID", "Function", "Details", "CAN frames");
            var baseTimestamp = events.FirstOrDefault()?.CanFrames.FirstOrDefault()?.TimestampMicroseconds ?? 0;
            foreach (var canOpenEvent in events)
            {
                var frame = canOpenEvent.CanFrames.FirstOrDefault();
                var time = frame == null ? string.Empty : CanRawTraceExporter.RelativeTime(frame, baseTimestamp).ToPreciseTimeString();
                await CanRawTraceExporter.WriteCsvLineAsync(textWriter, delimiter, time, canOpenEvent.NodeId, canOpenEvent.GetFunction(),
                    canOpenEvent.GetDetails(), canOpenEvent.GetCanFrames());
            }
        }

        public Task ExportAsyncAsc(TextWriter textWriter) =>
            CanRawTraceExporter.WriteAscAsync(textWriter, _baudRate, _trace.GetHistory().SelectMany(canOpenEvent => canOpenEvent.CanFrames));
    }
}
