/*
 * Turns per-bin sensor readings into whole spectra. The current FFT mode selects one or two
 * mappings, and each mapping names an index source, the value sources and the spectrum outputs
 * they fill. SetupSignalHandling runs at construction and on every mode change; it activates the
 * current mode's outputs and subscribes to their uint sources. Each sample is buffered under its
 * acquisition time. Once every source of a mapping has reported for that time, the mapping's
 * handler writes the values into per-output bin tables. CheckIfBinIsComplete then emits a Point
 * array once an output holds bins 0 up to the bin count minus one, and restarts that output's
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels
{
    /// <summary>
    /// GetSignals exposes all four spectrum outputs whatever the mode. Only the outputs used by the
    /// current mode are activated.
    /// </summary>
    public class FFTHandler : ISignalSource, IDisposable
    {
        /// <summary>
        /// Bin spacing in millimetres, used when the bin-size value is null. Otherwise the raw
        /// value is divided by 1,000,000, so a raw 162518 gives the same 0.162518.
        /// </summary>
        private const double DefaultBinSize = 0.162518d;

        /// <summary>
        /// Built by the constructor for this instance, bound to its own signals and handlers.
        /// </summary>
        private List<FftSignalMapping> _signalMappings;

        private readonly ISensorVariable<ulong?> _binCount;
        /// <summary>
        /// Maps each output signal id to a table of bin index to value for the frame being
        /// assembled. Only outputs active in the current mode have an entry, and the handlers skip
        /// outputs without one.
        /// </summary>
        private readonly Dictionary<string, Dictionary<uint, uint>> _binSampleCollector = new Dictionary<string, Dictionary<uint, uint>>();
        private readonly FFTSignal _downRampAbsoluteSignal;
        private readonly FFTSignal _downRampDiffSignal;
        private readonly ISensorVariable<ulong?> _fftBinSize;
        private readonly ISensorVariable<long?> _fftOffset;
        private readonly ISensorVariable<long?> _fftMode;
        private readonly List<FFTSignal> _fftSignals;
        private readonly IEnumerable<ISignal> _sourceSignals;
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private readonly FFTSignal _upRampAbsoluteSignal;
        private readonly FFTSignal _upRampDiffSignal;
        /// <summary>
        /// Buffers source values by acquisition time until all sources of a mapping have reported
        /// for that time. CheckIfBinIsComplete then removes that mapping's values.
        /// </summary>
        private readonly Dictionary<DateTime, List<SignalValue>> _values = new Dictionary<DateTime, List<SignalValue>>();
        /// <summary>
        /// Holds the mappings whose Mode equals the current mode. Modes 14 to 19 have two entries
        /// each, and their signal ids never overlap, so every source id belongs to at most one
        /// active mapping.
        /// </summary>
        private List<FftSignalMapping> _activeMappings;

        public FFTHandler(ISensorVariable<long?> fftMode, ISensorVariable<ulong?> binCount,
                          ISensorVariable<ulong?> fftBinSize,
                          ISensorVariable<long?> fftOffset, IEnumerable<ISignal> sourceSignals)
        {
            _fftMode = fftMode;
            _binCount = binCount;
            _fftBinSize = fftBinSize;
            _fftOffset = fftOffset;
            _sourceSignals = sourceSignals;
            // Each mode change rebuilds subscriptions and output activation through
            // SetupSignalHandling. Dispose removes this handler again.
            _fftMode.ValueChanged += FftMode_ValueChanged;

            _downRampAbsoluteSignal = new FFTSignal("FFT_DOWNRAMP_ABS", "Down ramp absolute", this);
            _upRampAbsoluteSignal = new FFTSignal("FFT_UPRAMP_ABS", "Up ramp absolute", this);
            _downRampDiffSignal = new FFTSignal("FFT_DOWNRAMP_DIFF", "Down ramp diff", this);
            _upRampDiffSignal = new FFTSignal("FFT_UPRAMP_DIFF", "Up ramp diff", this);

            _fftSignals = new List<FFTSignal>
            {
                _downRampAbsoluteSignal, _upRampAbsoluteSignal, _downRampDiffSignal, _upRampDiffSignal
            };

            // The mappings reference the four output objects, so they are built after them.
            // SetupSignalHandling needs the mappings to select from.
            SetupSignalMappings();
            SetupSignalHandling();
        }

        /// <summary>
        /// Raw bin-size value, or 0 when unset. This is not the millimetre spacing used for emitted
        /// points.
        /// </summary>
        public ulong BinSize => _fftBinSize.Value ?? 0;

        /// <summary>
        /// Raw offset value, or 0 when unset. This is not the millimetre offset subtracted in
        /// emitted points.
        /// </summary>
        public long Offset => _fftOffset.Value ?? 0;

        public string Id { get; }

        public string Name { get; }

        public void Dispose()
        {
            _fftMode.ValueChanged -= FftMode_ValueChanged;
            // Stops all source subscriptions. The outputs keep whatever active state they had.
            _subscriptions.ForEach(s => s.Dispose());
            _subscriptions.Clear();
        }

        /// <summary>
        /// Yields all four outputs in a fixed order regardless of mode. Outputs the mode does not
        /// use are deactivated rather than omitted.
        /// </summary>
        public IEnumerable<ISignal> GetSignals()
        {
            yield return _downRampAbsoluteSignal;
            yield return _upRampAbsoluteSignal;
            yield return _downRampDiffSignal;
            yield return _upRampDiffSignal;
        }

        private void SetupSignalMappings()
        {
            // In every mapping, SignalIds starts with the index source and is followed by value
            // sources. MapSignalValuesToOneFFT reads positions 1 and 2 as two adjacent bins of its
            // single output. MapSignalValuesToUpDownFFT reads position i+1 as the bin value for
            // output i.
            _signalMappings = new List<FftSignalMapping>
            {
                // FFT Mode 0
                new()
                {
                    // Mode 0 lists no sources and no outputs, so selecting it leaves every output
                    // deactivated and nothing subscribed.
                    Mode = 0, SignalIds = Array.Empty<string>(), Handler = null, Signals = Array.Empty<FFTSignal>()
                },
                // FFT Mode 2
                new()
                {
                    Mode = 2,
                    SignalIds = new[] { "Bin_index_2", "Avg_diff_down_ramp_FFT_at_idx0", "Avg_diff_down_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _downRampDiffSignal }
                },
                // FFT Mode 3
                new()
                {
                    Mode = 3,
                    SignalIds = new[] { "Bin_index_2", "Avg_diff_up_ramp_FFT_at_idx0", "Avg_diff_up_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _upRampDiffSignal }
                },
                // FFT Mode 4
                new()
                {
                    Mode = 4,
                    SignalIds = new[] { "Bin_index_2", "Avg_diff_down_ramp_FFT_at_idx", "Avg_diff_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampDiffSignal, _upRampDiffSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
                // FFT Mode 5
                new()
                {
                    Mode = 5,
                    SignalIds = new[] { "Bin_index_2", "Last_diff_down_ramp_FFT_at_idx0", "Last_diff_down_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _downRampDiffSignal }
                },
                // FFT Mode 6
                new()
                {
                    Mode = 6,
                    SignalIds = new[] { "Bin_index_2", "Last_diff_up_ramp_FFT_at_idx0", "Last_diff_up_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _upRampDiffSignal }
                },
                // FFT Mode 7
                new()
                {
                    Mode = 7,
                    SignalIds = new[] { "Bin_index_2", "Last_diff_down_ramp_FFT_at_idx", "Last_diff_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampDiffSignal, _upRampDiffSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
                // FFT Mode 8
                new()
                {
                    Mode = 8,
                    SignalIds = new[] { "Bin_index", "Avg_abs_down_ramp_FFT_at_idx0", "Avg_abs_down_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _downRampAbsoluteSignal }
                },
                // FFT Mode 9
                new()
                {
                    Mode = 9,
                    SignalIds = new[] { "Bin_index", "Avg_abs_up_ramp_FFT_at_idx0", "Avg_abs_up_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _upRampAbsoluteSignal }
                },
                // FFT Mode 10
                new()
                {
                    Mode = 10,
                    SignalIds = new[] { "Bin_index", "Avg_abs_down_ramp_FFT_at_idx", "Avg_abs_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampAbsoluteSignal, _upRampAbsoluteSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
                // FFT Mode 11
                new()
                {
                    Mode = 11,
                    SignalIds = new[] { "Bin_index", "Last_abs_down_ramp_FFT_at_idx0", "Last_abs_down_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _downRampAbsoluteSignal }
                },
                // FFT Mode 12
                new()
                {
                    Mode = 12,
                    SignalIds = new[] { "Bin_index", "Last_abs_up_ramp_FFT_at_idx0", "Last_abs_up_ramp_FFT_at_idx1" },
                    Handler = MapSignalValuesToOneFFT,
                    Signals = new[] { _upRampAbsoluteSignal }
                },
                // FFT Mode 13
                new()
                {
                    Mode = 13,
                    SignalIds = new[] { "Bin_index", "Last_abs_down_ramp_FFT_at_idx", "Last_abs_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampAbsoluteSignal, _upRampAbsoluteSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
                // FFT Mode 14
                new()
                {
                    Mode = 14,
                    SignalIds = new[] { "Bin_index", "Avg_abs_down_ramp_FFT_at_idx0", "Avg_abs_down_ramp_FFT_at_idx1" },
                    Signals = new[] { _downRampAbsoluteSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                new()
                {
                    Mode = 14,
                    SignalIds = new[] { "Bin_index_2", "Avg_diff_down_ramp_FFT_at_idx0", "Avg_diff_down_ramp_FFT_at_idx1" },
                    Signals = new[] { _downRampDiffSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                // FFT Mode 15
                new()
                {
                    Mode = 15,
                    SignalIds = new[] { "Bin_index", "Avg_abs_up_ramp_FFT_at_idx0", "Avg_abs_up_ramp_FFT_at_idx1" },
                    Signals = new[] { _upRampAbsoluteSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                new()
                {
                    Mode = 15,
                    SignalIds = new[] { "Bin_index_2", "Avg_diff_up_ramp_FFT_at_idx0", "Avg_diff_up_ramp_FFT_at_idx1" },
                    Signals = new[] { _upRampDiffSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                // FFT Mode 16
                new()
                {
                    Mode = 16,
                    SignalIds = new[] { "Bin_index", "Avg_abs_down_ramp_FFT_at_idx", "Avg_abs_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampAbsoluteSignal, _upRampAbsoluteSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
                new()
                {
                    Mode = 16,
                    SignalIds = new[] { "Bin_index_2", "Avg_diff_down_ramp_FFT_at_idx", "Avg_diff_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampDiffSignal, _upRampDiffSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
                // FFT Mode 17
                new()
                {
                    Mode = 17,
                    SignalIds = new[] { "Bin_index", "Last_abs_down_ramp_FFT_at_idx0", "Last_abs_down_ramp_FFT_at_idx1" },
                    Signals = new[] { _downRampAbsoluteSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                new()
                {
                    Mode = 17,
                    SignalIds = new[] { "Bin_index_2", "Last_diff_down_ramp_FFT_at_idx0", "Last_diff_down_ramp_FFT_at_idx1" },
                    Signals = new[] { _downRampDiffSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                // FFT Mode 18
                new()
                {
                    Mode = 18,
                    SignalIds = new[] { "Bin_index", "Last_abs_up_ramp_FFT_at_idx0", "Last_abs_up_ramp_FFT_at_idx1" },
                    Signals = new[] { _upRampAbsoluteSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                new()
                {
                    Mode = 18,
                    SignalIds = new[] { "Bin_index_2", "Last_diff_up_ramp_FFT_at_idx0", "Last_diff_up_ramp_FFT_at_idx1" },
                    Signals = new[] { _upRampDiffSignal },
                    Handler = MapSignalValuesToOneFFT
                },
                // FFT Mode 19
                new()
                {
                    Mode = 19,
                    SignalIds = new[] { "Bin_index", "Last_abs_down_ramp_FFT_at_idx", "Last_abs_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampAbsoluteSignal, _upRampAbsoluteSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
                new()
                {
                    Mode = 19,
                    SignalIds = new[] { "Bin_index_2", "Last_diff_down_ramp_FFT_at_idx", "Last_diff_up_ramp_FFT_at_idx" },
                    Signals = new[] { _downRampDiffSignal, _upRampDiffSignal },
                    Handler = MapSignalValuesToUpDownFFT
                },
            };
        }

        /// <summary>
        /// For modes with outputs, this also discards partly collected frames and buffered values.
        /// </summary>
        private void FftMode_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            SetupSignalHandling();
        }

        private void SetupSignalHandling()
        {
            // Old subscriptions are disposed first, so samples for the previous mode stop reaching
            // CollectBinSamples while the state is rebuilt.
            _subscriptions.ForEach(s => s.Dispose());
            _subscriptions.Clear();

            // All four outputs are switched off here, and only the current mode's outputs are
            // switched back on below.
            _fftSignals.ForEach(s => s.Deactivate());

            // Mode is an int and the variable is a long?, so a null mode value matches no mapping.
            // A value of 16, for example, selects both mode-16 entries.
            _activeMappings = _signalMappings.Where(m => m.Mode == _fftMode.Value).ToList();
            // On this path the outputs stay deactivated with no subscriptions, and the old bin
            // tables and buffered values are left untouched.
            if (_activeMappings.None() || (_activeMappings.IsSingle() && _activeMappings[0].Mode == 0))
            {
                return;
            }

            _binSampleCollector.Clear();
            _values.Clear();

            GetFftSignalsForMode(_activeMappings.ToArray()).ForEach(signal =>
            {
                signal.Activate();
                // Dictionary.Add throws on a duplicate key. The table never lists one output twice
                // within a mode, so each active output gets exactly one empty bin table.
                _binSampleCollector.Add(signal.Id, new Dictionary<uint, uint>());
            });

            foreach (var signalId in GetSourceSignalsForMode(_activeMappings.ToArray()))
            {
                // Only sources of type ISignal<uint> are considered. An id with no such source is
                // skipped, and the mapping that lists it can then never complete.
                var signal = _sourceSignals.OfType<ISignal<uint>>().FirstOrDefault(s => s.Id.Equals(signalId));
                if (signal != null)
                {
                    _subscriptions.Add(signal.Subscribe(sample => { CollectBinSamples(signal.Id, sample); }));
                }
            }
        }

        private void CollectBinSamples(string signalId, Sample<uint> sample)
        {
            if (!_values.ContainsKey(sample.AcquisitionTime))
            {
                _values.Add(sample.AcquisitionTime, new List<SignalValue>());
            }

            _values[sample.AcquisitionTime].Add(new SignalValue { Value = sample.Value, SignalId = signalId });
            // Subscriptions exist only for ids of active mappings, so this finds the single
            // mapping that lists the id.
            var mapping = _activeMappings.FirstOrDefault(m => m.SignalIds.Contains(signalId));
            // Only values belonging to this mapping are counted, so in paired modes two mappings
            // sharing a timestamp are completed independently.
            if (mapping != null && _values[sample.AcquisitionTime].Count(v => mapping.SignalIds.Contains(v.SignalId)) == mapping.SignalIds.Length)
            {
                // The handler stores the bins before the completion check, so the bin just written
                // can finish the frame.
                mapping.Handler(sample.AcquisitionTime, mapping);
                CheckIfBinIsComplete(sample.AcquisitionTime, mapping);
            }
        }

        private void CheckIfBinIsComplete(DateTime acquisitionTime, FftSignalMapping mapping)
        {
            // A null bin count is treated as 0.
            var binCount = _binCount.Value ?? 0;
            foreach (var signal in mapping.Signals)
            {
                // Completion is tested only after the highest bin index has arrived. With a bin
                // count of 256, for example, nothing happens until index 255 is present.
                if (_binSampleCollector[signal.Id]?.ContainsKey((uint)(binCount - 1)) ?? false)
                {
                    // If index 255 arrives but fewer than 256 distinct indices were collected, the
                    // frame is incomplete and is dropped without being emitted.
                    if (_binSampleCollector[signal.Id].Count == (int)binCount)
                    {
                        // Done, notify FFT Signal observers.
                        var binSize = (_fftBinSize?.Value / 1000000.0) ?? DefaultBinSize; // units: mm
                        // The raw offset is divided by 10,000, so a raw 500 gives 0.05 mm. A null
                        // offset gives 0.
                        var offset = (_fftOffset.Value / 10.0 / 1000) ?? 0; // units: mm
                        var bins = _binSampleCollector[signal.Id].Values.ToArray();
                        var points = new Point[bins.Length];
                        for (var i = 0; i < bins.Length; i++)
                        {
                            // X is the position index times the bin spacing minus the offset, and
                            // Y is the raw bin value. With a spacing of 0.162518 and an offset of
                            // 0.05, i = 2 gives 0.275036.
                            points[i] = new Point(i * binSize - offset, bins[i]);
                        }

                        signal.OnNext(points);
                    }

                    // The table is reset whenever the last index has arrived, whether or not a
                    // frame was emitted, so the next frame starts empty.
                    _binSampleCollector[signal.Id] = new Dictionary<uint, uint>();
                }
            }

            // Drops this mapping's buffered values, and the entry once empty, so the dictionary
            // does not grow with every acquisition time.
            _values[acquisitionTime].RemoveAll(v => mapping.SignalIds.Contains(v.SignalId));
            // Once no other mapping has values left at this time, the entry is removed.
            if (_values[acquisitionTime].Count == 0)
            {
                _values.Remove(acquisitionTime);
            }
        }

        private void MapSignalValuesToOneFFT(DateTime acquisitionTime, FftSignalMapping mapping)
        {
            // The index comes from SignalIds[0], and the two values fill bins index and index+1.
            // For example, index 10 with values 7 and 9 fills bins 10 and 11, so each sample set
            // covers two bins.
            var indexValue = _values[acquisitionTime].FirstOrDefault(s => s.SignalId.Equals(mapping.SignalIds[0])).Value;
            var firstValue = _values[acquisitionTime].FirstOrDefault(s => s.SignalId.Equals(mapping.SignalIds[1])).Value;
            var secondValue = _values[acquisitionTime].FirstOrDefault(s => s.SignalId.Equals(mapping.SignalIds[2])).Value;
            // An output without a bin table is not active in the current mode, so nothing is
            // written.
            if (_binSampleCollector.ContainsKey(mapping.Signals[0].Id))
            {
                _binSampleCollector[mapping.Signals[0].Id][indexValue] = firstValue;
                _binSampleCollector[mapping.Signals[0].Id][indexValue + 1] = secondValue;
            }
        }

        private void MapSignalValuesToUpDownFFT(DateTime acquisitionTime, FftSignalMapping mapping)
        {
            // Every output shares the same index. Output i takes value source i+1, so one sample
            // set fills one bin in each of the down and up outputs.
            var indexValue = _values[acquisitionTime].First(s => s.SignalId.Equals(mapping.SignalIds[0])).Value;
            for (int i = 0; i < mapping.Signals.Length; i++)
            {
                var value = _values[acquisitionTime].First(s => s.SignalId.Equals(mapping.SignalIds[i + 1])).Value;
                if (_binSampleCollector.ContainsKey(mapping.Signals[i].Id))
                {
                    _binSampleCollector[mapping.Signals[i].Id][indexValue] = value;
                }
            }
        }

        private static List<string> GetSourceSignalsForMode(FftSignalMapping[] modes)
        {
            // Flattening the active mappings yields every source id to subscribe to. In paired
            // modes the two lists are disjoint, so no id appears twice.
            return modes.SelectMany(x => x.SignalIds).ToList();
        }

        private static List<FFTSignal> GetFftSignalsForMode(FftSignalMapping[] modes)
        {
            // Yields the outputs to activate and give bin tables. The paired mappings never share
            // an output.
            return modes.SelectMany(x => x.Signals).ToList();
        }

        /// <summary>
        /// One buffered source reading, tagged with the id of the source it came from.
        /// </summary>
        internal class SignalValue
        {
            public string SignalId { get; set; }
            public uint Value { get; set; }
        }

        /// <summary>
        /// Mode is the FFT mode value this mapping applies to. Handler receives the acquisition
        /// time and this mapping, and reads the source values from the buffer for that time.
        /// </summary>
        internal class FftSignalMapping
        {
            public int Mode { get; set; }
            public string[] SignalIds { get; set; }
            public FFTSignal[] Signals { get; set; }
            public Action<DateTime, FftSignalMapping> Handler { get; set; }
        }
    }
}
