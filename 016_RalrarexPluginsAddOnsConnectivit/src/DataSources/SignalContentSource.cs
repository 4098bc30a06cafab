using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// A tile source on one signal of a device. A signal pair (a value written to the device with the
    /// signal that reports it) shows its input and takes a value type of its output's kind, so the
    /// dashboard offers the indicators that write it.
    /// </summary>
    public class SignalContentSource : TileContentSourceBase, ISignalContentSource
    {
        /// <summary>
        /// How often an indicator is given the latest value of the signal.
        /// </summary>
        public static readonly TimeSpan DefaultSamplingInterval = TimeSpan.FromMilliseconds(100);

        private readonly IScheduler _scheduler;

        public SignalContentSource(ISignal signal, IScheduler scheduler = null, string name = null)
        {
            Signal = signal ?? throw new ArgumentNullException(nameof(signal));
            _scheduler = scheduler;
            Id = signal.Id;
            Name = name ?? signal.Name;
            FullName = Name;
            ValueType = GetValueType(signal);
            MetaData = signal.MetaData?.ToList() ?? new List<IMetaData>();
            IsActive = signal.IsActive;
            signal.IsActiveChanged += (sender, args) => IsActive = signal.IsActive;
        }

        public ISignal Signal { get; }

        public ITileContentSource ReplacedSource { get; set; }

        public bool IsPdiSignal => Signals().Any(IsPdi);

        public ICollection<IMetaData> MetaData { get; }

        /// <summary>
        /// Online while the sensor it belongs to is operational (a source outside a sensor's tree
        /// always is).
        /// </summary>
        public override bool IsOnline => this.GetSensor()?.IsOperational ?? true;

        public ISampledObservable<Sample<TContent>> Sample<TContent>()
        {
            return new SignalObservable<TContent>(ShownSignal, DefaultSamplingInterval, _scheduler);
        }

        public Common.Interfaces.IObservable<Sample<TContent>> GetObservable<TContent>()
        {
            return new SignalObservable<TContent>(ShownSignal, TimeSpan.Zero, _scheduler);
        }

        /// <summary>
        /// The signal whose values are shown: a pair's input, or its output when it has none.
        /// </summary>
        private ISignal ShownSignal => Signal is SignalPair pair ? pair.InputSignal ?? pair.OutputSignal : Signal;

        private IEnumerable<ISignal> Signals()
        {
            return Signal is SignalPair pair ? new[] { pair.InputSignal, pair.OutputSignal }.Where(s => s != null) : new[] { Signal };
        }

        private static bool IsPdi(ISignal signal)
        {
            return signal is ProcessDataSignal && signal.Name == "PDI"
                   || signal.MetaData.FirstOfType<DataItemMetaData>()?.Value?.GetCategory() == Category.PdIn;
        }

        private static Type GetValueType(ISignal signal)
        {
            if (!(signal is SignalPair { OutputSignal: IWritableSignal output }))
            {
                return signal.SignalType;
            }

            var type = Nullable.GetUnderlyingType(output.SignalType) ?? output.SignalType;
            if (type == typeof(bool))
            {
                return typeof(PdoBool);
            }

            if (output.HasSubstituteValues())
            {
                return typeof(NumericPdoWithSubstituteValues);
            }

            if (type == typeof(float) || type == typeof(double))
            {
                return typeof(PdoFloat);
            }

            if (type == typeof(ulong) || type == typeof(uint) || type == typeof(ushort) || type == typeof(byte))
            {
                return typeof(PdoUInt);
            }

            if (type == typeof(long) || type == typeof(int) || type == typeof(short) || type == typeof(sbyte))
            {
                return typeof(PdoInt);
            }

            return output.SignalType;
        }
    }
}
