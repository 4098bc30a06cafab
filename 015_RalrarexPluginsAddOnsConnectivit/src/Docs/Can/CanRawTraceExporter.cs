/*
 * Exports a CAN frame trace in two text forms built on shared static helpers. ExportAsync writes
 * delimited rows through WriteCsvLineAsync, and ExportAsyncAsc hands the frames to WriteAscAsync.
 * Both measure each frame's time from a base timestamp with RelativeTime. CanOpenTraceExporter
 * reuses these internal helpers for the frames of its events. The CSV keeps the history order and
 * takes the first listed frame as its base, while the ASCII log sorts by timestamp first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Tracing;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    /// <summary>
    /// Writes the frames of a channel's raw trace: as CSV (time since the first frame, direction,
    /// identifier, length, data or the error of an error frame) or as an ASCII log (one line a
    /// frame, channel 1, times in seconds since the first frame), each after a header with the
    /// baud rate.
    /// </summary>
    public class CanRawTraceExporter : ITraceExporter
    {
        private readonly ITrace<Sample<CanFrame>> _trace;
        private readonly BaudRate _baudRate;

        public CanRawTraceExporter(ITrace<Sample<CanFrame>> trace, BaudRate baudRate)
        {
            _trace = trace;
            _baudRate = baudRate;
        }

        public string SuggestedFileName => $"CAN trace {DateTime.Now:yyyy-MM-dd HH-mm-ss}";

        /// <summary>
        /// Only the trace count is checked; the export methods still write their headers for an
        /// empty history.
        /// </summary>
        public bool CanExport => _trace.Count > 0;

        public async Task ExportAsync(TextWriter textWriter, string delimiter)
        {
            // The history is turned into a list once, so the base timestamp and the rows come from
            // the same frames.
            var frames = _trace.GetHistory().Select(sample => sample.Value).ToList();
            await WriteCsvLineAsync(textWriter, delimiter, "Baud rate", _baudRate.GetDescription());
            await WriteCsvLineAsync(textWriter, delimiter, "Time", "Direction", "ID", "DLC", "Data");
            // The base is the first frame in history order, not necessarily the earliest. An
            // earlier frame further down gets time zero from RelativeTime, and an empty trace
            // gives base 0.
            var baseTimestamp = frames.FirstOrDefault()?.TimestampMicroseconds ?? 0;
            foreach (var frame in frames)
            {
                // Error frames put "Error" in the ID column and their error type in place of the
                // data bytes, while the DLC is written as is.
                await WriteCsvLineAsync(textWriter, delimiter, RelativeTime(frame, baseTimestamp).ToPreciseTimeString(),
                    frame.Direction == Direction.Receive ? "RX" : "TX", frame.MessageType == MessageType.Error ? "Error" : frame.Id.ToString("X"),
                    frame.Dlc, frame.MessageType == MessageType.Error ? frame.ErrorType.GetDescription() : frame.Data.ToHexString());
            }
        }

        public Task ExportAsyncAsc(TextWriter textWriter) =>
            WriteAscAsync(textWriter, _baudRate, _trace.GetHistory().Select(sample => sample.Value));

        /// <summary>
        /// A field that holds the delimiter, a quote or a line break is written in quotes.
        /// </summary>
        internal static Task WriteCsvLineAsync(TextWriter textWriter, string delimiter, params object[] fields) =>
            textWriter.WriteLineAsync(string.Join(delimiter, fields.Select(field => Convert.ToString(field, CultureInfo.CurrentCulture))
                .Select(text => text.IndexOfAny((delimiter + "\"\r\n").ToCharArray()) >= 0 ? $"\"{text.Replace("\"", "\"\"")}\"" : text)));

        /// <summary>
        /// The frames in ascending order of their times.
        /// </summary>
        internal static async Task WriteAscAsync(TextWriter textWriter, BaudRate baudRate, IEnumerable<CanFrame> frames)
        {
            // Sorting makes the first frame the earliest, so no relative time in the log is
            // clamped.
            var ordered = frames.OrderBy(frame => frame.TimestampMicroseconds).ToList();
            var baseTimestamp = ordered.FirstOrDefault()?.TimestampMicroseconds ?? 0;
            // Invariant culture keeps the day and month names out of the user's locale, and the
            // format uses a 12-hour clock with AM/PM.
            await textWriter.WriteLineAsync($"date {DateTime.Now.ToString("ddd MMM dd hh:mm:ss.fff tt yyyy", CultureInfo.InvariantCulture)}");
            await textWriter.WriteLineAsync("base hex  timestamps absolute");
            await textWriter.WriteLineAsync($"// baud rate {baudRate.GetDescription()}");
            foreach (var frame in ordered)
            {
                // Seconds with six decimals, right-aligned to eleven characters: a frame 1500 µs
                // after the base prints "   0.001500".
                var time = RelativeTime(frame, baseTimestamp).TotalSeconds.ToString("0.000000", CultureInfo.InvariantCulture).PadLeft(11);
                // Extended identifiers get an "x" suffix, so extended id 0x1A3 prints "1A3x",
                // which is then left-aligned in a 15-character column.
                var id = frame.Id.ToString("X") + (frame.ExtendedCanFrame ? "x" : "");
                var direction = frame.Direction == Direction.Receive ? "Rx" : "Tx";
                // Remote frames list their DLC but no data, and error frames list neither id nor
                // direction.
                await textWriter.WriteLineAsync(frame.MessageType switch
                {
                    MessageType.Error => $"{time} 1  ErrorFrame",
                    MessageType.RTR => $"{time} 1  {id,-15} {direction}   r {frame.Dlc}",
                    _ => $"{time} 1  {id,-15} {direction}   d {frame.Dlc} {frame.Data.ToHexString()}"
                });
            }
        }

        /// <summary>
        /// A frame older than the base is clamped to zero because the ulong subtraction would
        /// otherwise wrap to a huge value: base 5000 and frame 4000 give zero.
        /// </summary>
        internal static TimeSpan RelativeTime(CanFrame frame, ulong baseTimestamp) =>
            TimeSpan.FromMicroseconds(frame.TimestampMicroseconds >= baseTimestamp ? frame.TimestampMicroseconds - baseTimestamp : 0);
    }
}
