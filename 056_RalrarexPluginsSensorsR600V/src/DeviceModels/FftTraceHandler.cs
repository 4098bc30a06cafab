/*
 * Records the FFT spectrum signals of an FFTHandler into trace-manager traces and exports each
 * signal's history as a semicolon-separated CSV file. Every trace is keyed by a tuple of the
 * handler and its signal, so Start, Stop, SaveData and Dispose all rebuild the same keys to find
 * the same traces. Start creates traces for the Point[] signals and Stop halts them. SaveData
 * writes whatever history exists and then removes the traces.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Tracing;
using Ralrarex.Common.Utils;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;


namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels
{
    public class FftTraceHandler : IDisposable
    {
        private readonly IJ1939Device _device;
        private readonly FFTHandler _fftHandler;
        private readonly IPathConfiguration _pathConfiguration;
        private readonly ITraceManager _traceManager;
        /// <summary>
        /// Set by StopTraceInternal so Start can tell that traces still exist but have stopped
        /// recording, and then recreate them.
        /// </summary>
        private bool _traceStopped;


        public FftTraceHandler(
            IJ1939Device device,
            FFTHandler fftHandler,
            ITraceManager traceManager,
            IPathConfiguration pathConfiguration)
        {
            _device = device;
            _fftHandler = fftHandler;
            _traceManager = traceManager;
            _pathConfiguration = pathConfiguration;
        }


        /// <summary>
        /// Also true when the handler has no signals, because All returns true on an empty
        /// sequence.
        /// </summary>
        public bool TraceRunning => GetTraceContexts().All(t => _traceManager.TraceExists(t));


        public string LoggingDataPath => _pathConfiguration.UserDataPath;


        public void Dispose()
        {
            StopTraceInternal();
            RemoveTraces();
        }

        public void Start()
        {
            // Returns early only when every trace exists and is still recording; otherwise any old
            // traces are removed and recreated, which discards their history.
            if (TraceRunning && !_traceStopped)
            {
                return;
            }

            RemoveTraces();
            foreach (var signal in GetSignals().OfType<ISignal<Point[]>>())
            {
                _traceManager.CreateTrace(100000, GetContext(signal), signal);
            }

            _traceStopped = false;
        }

        public void Stop()
        {
            if (!TraceRunning)
            {
                return;
            }

            StopTraceInternal();
        }

        /// <summary>
        /// Returns whether any signal had history. Traces are removed in both cases, so calling
        /// this again before the next Start returns false.
        /// </summary>
        public bool SaveData()
        {
            var dataAvailable = IsMeasurementDataAvailable();

            if (dataAvailable)
            {
                SaveTraceData();
            }

            RemoveTraces();
            return dataAvailable;
        }

        private void RemoveTraces()
        {
            GetTraceContexts().ForEach(c =>
            {
                _traceManager.RemoveTrace(c);
            });
        }

        private void SaveTraceData()
        {
            var identity = _device.Identity as J1939DeviceIdentity;
            var fileName = $"{DateTime.Now:yyyyMMdd_HHmmss}_{identity?.Name}_{identity?.SerialNumber}";

            var header = CreateHeader(identity);
            foreach (var signal in GetSignals())
            {
                var trace = _traceManager.GetTrace<Sample<Point[]>>(GetContext(signal));
                var values = trace?.GetHistory();

                if (values.IsNullOrEmpty())
                {
                    continue;
                }

                var sb = new StringBuilder();
                sb.Append(header);

                // Columns are numbered from 1 up to the longest spectrum. With samples of 3 and 5
                // points the header is Timestamp;1;2;3;4;5, and the 3-point rows simply end early.
                var binCount = values.Max(s => s.Value.Length);
                sb.Append("Timestamp;");
                for (var i = 1; i <= binCount; i++)
                {
                    sb.Append($"{i};");
                }

                // Drops the trailing semicolon left by the loop.
                sb.Remove(sb.Length - 1, 1);
                sb.AppendLine();

                foreach (var sample in trace.GetHistory())
                {
                    sb.Append($"{sample.AcquisitionTime:HH:mm:ss.fff};");

                    foreach (var p in sample.Value)
                    {
                        // Only each point's Y value is written; X values are not exported.
                        sb.Append($"{p.Y};");
                    }

                    sb.Remove(sb.Length - 1, 1);
                    sb.AppendLine();
                }

                // One file per signal: the shared timestamp, name and serial prefix followed by
                // the signal name.
                var signalFileName = fileName + "_" + signal.Name + ".csv";
                File.WriteAllText(Path.Combine(_pathConfiguration.UserDataPath, signalFileName), sb.ToString());
            }
        }

        private bool IsMeasurementDataAvailable()
        {
            return GetSignals()
                .Select(signal => _traceManager.GetTrace<Sample<Point[]>>(GetContext(signal))?.GetHistory())
                .Any(x => !x.IsNullOrEmpty());
        }

        private string CreateHeader(J1939DeviceIdentity identity)
        {
            var builder = new StringBuilder();
            builder.AppendLine($"Device Type:;{identity.Name}");
            builder.AppendLine($"Serial Number:;{identity.SerialNumber}");
            // Offset is divided by 10 and BinSize by 1000, then printed with one decimal. For
            // example, an Offset of 125 prints 12.5 mm, and a BinSize of 2500 prints 2.5 mm.
            builder.AppendLine($"FFT Bin Offset:;{_fftHandler.Offset / 10.0:F1} mm");
            builder.AppendLine($"FFT Bin Size:;{_fftHandler.BinSize / 1000.0:F1} mm");

            return builder.ToString();
        }

        private IEnumerable<object> GetTraceContexts()
        {
            return GetSignals().Select(GetContext);
        }

        private IEnumerable<ISignal> GetSignals()
        {
            return _fftHandler.GetSignals();
        }

        /// <summary>
        /// A new tuple is built on each call. Tuple compares its items for equality, so keys built
        /// on separate calls are equal.
        /// </summary>
        private object GetContext(ISignal signal)
        {
            return new Tuple<FFTHandler, ISignal>(_fftHandler, signal);
        }

        /// <summary>
        /// Stops the traces without removing them, so their history is still there for SaveData.
        /// </summary>
        private void StopTraceInternal()
        {
            GetTraceContexts().ForEach(c =>
            {
                _traceManager.GetTrace<Sample<Point[]>>(c)?.Stop();
            });
            _traceStopped = true;
        }
    }
}
