/*
 * Models a device attached to an IO-Link port. InitializeAsync caches the port's API and
 * subscribes to port state changes and device events. SetIodd later builds the IODD-backed
 * extension that supplies variables, menus and signals. Building that extension wires a chain:
 * variable reads and writes go through a block-download decorator, then a change-observing
 * decorator, then the port's API, with a notifying observer attached to the middle link. Writes
 * the observer sees are forwarded as VariableWrittenEvent, and modifying writes also as
 * VariablesRefreshTriggered with a fresh cancellation token. Dispose announces itself through
 * SensorDisposingEvent first, then detaches its handlers and disposes the chain.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices.IoLink
{
    public class IoLinkSensor : ModelPropertyChangedBase, IIoLinkSensor, IIoddConsumer, ITriggerVariableRefresh, IDisposable
    {
        private static readonly ILogger Logger = Logger<IoLinkSensor>.Create();

        private readonly IoLinkSensorIdentity _identity;
        private readonly IIolSensorIoddExtensionsFactory _iolSensorIoddExtensionsFactory;
        private readonly IMetaDataBuilder _metaDataBuilder;
        private readonly ISensorVariableFactory _sensorVariableFactory;
        /// <summary>
        /// Each event the port API reports after InitializeAsync is appended here. Events hands out
        /// this same collection, and Dispose disposes it.
        /// </summary>
        private readonly BlockingCollection<Event> _events = new();

        /// <summary>
        /// These stay null until an IODD is applied, and the token source until the first modifying
        /// write, which is why Dispose null-checks them.
        /// </summary>
        private BlockDownloadPortApiDecorator _blockDownloadPortApiDecorator;
        private ChangeObservingPortApiDecorator _changeObservingDecorator;
        private IIoLinkSensorIoddExtensions _ioddExt;
        private INotifyingVariableChangeObserver _variableChangeObserver;
        private CancellationTokenSource _variableRefreshCTS;

        public IoLinkSensor(IIoLinkPort port, DeviceInfo deviceInfo, IMetaDataBuilder metaDataBuilder, ISensorVariableFactory sensorVariableFactory, IIolSensorIoddExtensionsFactory iolSensorIoddExtensionsFactory)
        {
            _metaDataBuilder = metaDataBuilder;
            _sensorVariableFactory = sensorVariableFactory;
            _iolSensorIoddExtensionsFactory = iolSensorIoddExtensionsFactory;
            Port = port;
            DeviceInfo = deviceInfo;
            _identity = new IoLinkSensorIdentity(deviceInfo);
        }

        public event EventHandler<EventOccuredEventArgs> EventOccurred;
        public event EventHandler VariableWrittenEvent;
        public event EventHandler<VariableRefreshTriggeredEventArgs> VariablesRefreshTriggered;
        public event EventHandler SensorDisposingEvent;

        /// <summary>
        /// Empty rather than null while no IODD is set.
        /// </summary>
        public IEnumerable<ISensorVariable> Variables => IoddExt == null ? Enumerable.Empty<ISensorVariable>() : IoddExt.Variables;
        public IDeviceInfo DeviceInfo { get; }
        public IPortApi PortApi { get; private set; }
        public string CurrentIodd => IoddExt?.Iodd.PhysicalFileName;
        public IIdentity Identity => _identity;
        public string CompatibilityId => _identity.CompatibilityId;
        public IEnumerable<IDevice> SubDevices => Enumerable.Empty<IDevice>();
        public IIoLinkPort Port { get; }
        public bool IsOperational { get; private set; }
        public IEnumerable<Event> Events => _events;
        public bool HasIodd => IoddExt != null;
        public bool HasDescription => HasIodd;

        public IIoLinkSensorIoddExtensions IoddExt
        {
            get => _ioddExt;
            // Disposes the previous extension before replacing it. It then raises change
            // notifications for both properties computed from IoddExt; the name provider reacts to
            // HasIodd.
            private set
            {
                (_ioddExt as IDisposable)?.Dispose();
                _ioddExt = value;
                NotifyOfPropertyChange(nameof(HasIodd));
                NotifyOfPropertyChange(nameof(HasDescription));
            }
        }

        public int DeviceId => _identity?.DeviceId ?? 0;
        public int VendorId => _identity?.VendorId ?? 0;
        public string ProductId => _identity?.ProductId;

        /// <summary>
        /// Cancels the latest refresh token first. It then raises SensorDisposingEvent while the
        /// sensor is still intact, so subscribers can detach. Only afterwards are the port handlers
        /// removed and the owned objects disposed.
        /// </summary>
        public void Dispose()
        {
            _variableRefreshCTS?.Cancel();
            SensorDisposingEvent?.Invoke(this, EventArgs.Empty);
            Port.StateChanged -= Port_StateChanged;

            // Uses the PortApi cached by InitializeAsync, the same object that was subscribed
            // there.
            if (PortApi is ISupportEvents supportEventsPortApi)
            {
                supportEventsPortApi.EventsOccured -= SupportEvents_EventsOccured;
            }

            // The device-event handler is removed above, so this sensor adds nothing more to the
            // collection after it is disposed.
            _events.Dispose();
            (_ioddExt as IDisposable)?.Dispose();

            if (_variableChangeObserver != null)
            {
                _variableChangeObserver.ModifyingWriteEvent -= VariableChangeObserver_ModifyingWriteEvent;
                _variableChangeObserver.WriteEvent -= VariableChangeObserver_WriteEvent;
                _changeObservingDecorator?.RemoveObserver(_variableChangeObserver);
            }

            // The outer decorator is disposed first, then the one it wraps.
            _blockDownloadPortApiDecorator?.Dispose();
            _changeObservingDecorator?.Dispose();
        }

        /// <summary>
        /// Passing null clears the extension: CreateIoddExt returns null and the setter disposes
        /// the old one.
        /// </summary>
        public void SetIodd(Iodd iodd)
        {
            IoddExt = CreateIoddExt(iodd);
        }

        /// <summary>
        /// Returns port signals first, then the IODD-derived ones when an extension exists. A new
        /// list is built on each call.
        /// </summary>
        public IEnumerable<ISignal> GetSignals()
        {
            var signals = new List<ISignal>();
            signals.AddRange(Port.GetSignals());

            if (IoddExt != null)
            {
                signals.AddRange(IoddExt.GetSignals());
            }

            return signals;
        }

        /// <summary>
        /// Looks up a variable by id in the flattened list. With a non-zero subIndex on a
        /// composite, it then looks for the member named variableId + "_SubIndex" + subIndex; for
        /// example, "V_Foo" with 2 gives "V_Foo_SubIndex2".
        /// </summary>
        public T GetVariable<T>(string variableId, int subIndex = 0)
            where T : ISensorVariable
        {
            if (IoddExt == null)
            {
                return default;
            }

            try
            {
                var variable = IoddExt.Variables.FirstOrDefault(v => v.Id == variableId);

                // A non-composite variable ignores subIndex and is returned as found.
                if (subIndex != 0 && variable is ISensorVariable<IEnumerable<ISensorVariable>> dataItemArray)
                {
                    var variableIndex = variableId + "_SubIndex" + subIndex;
                    // The member is cast to T here as well, so a member of another type ends in
                    // the catch below and yields default.
                    variable = (ISensorVariable)(T)(object)dataItemArray.Value.FirstOrDefault(v => v.Id == variableIndex);
                }

                // An id that matches nothing gives null, which is returned as default.
                return (T)(object)variable;
            }
            catch (InvalidCastException)
            {
                return default;
            }
        }

        /// <summary>
        /// Maps an IO-Link index to the id of the first variable carrying that index, skipping
        /// variables without an item, then delegates to the id overload. If no index matches, a
        /// null id is passed on.
        /// </summary>
        public T GetVariable<T>(int variableIndex, int subIndex = 0)
            where T : ISensorVariable
        {
            if (IoddExt == null)
            {
                return default;
            }

            var variableId = IoddExt.Variables.FirstOrDefault(v =>
            {
                var x = v.Item;
                if (x == null)
                {
                    return false;
                }

                return x.Index == variableIndex;
            })?.Id;

            return GetVariable<T>(variableId, subIndex);
        }

        /// <summary>
        /// Caches the port's API, which Dispose later unsubscribes from, and hooks port state and
        /// device events. Nothing is awaited, so the returned task is already complete.
        /// </summary>
        internal Task InitializeAsync()
        {
            PortApi = Port.PortApi;

            Port.StateChanged += Port_StateChanged;
            if (PortApi is ISupportEvents supportEventsPortApi)
            {
                supportEventsPortApi.EventsOccured += SupportEvents_EventsOccured;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Order matters here. CreateDataItemAccessor assigns _variableChangeObserver, which is
        /// then handed to the extension factory. Signals are taken from the sensor's current
        /// signals before the new extension replaces the old one.
        /// </summary>
        private IIoLinkSensorIoddExtensions CreateIoddExt(Iodd iodd)
        {
            if (iodd == null)
            {
                return null;
            }

            IDataItemAccessor portDataItemAccessor = CreateDataItemAccessor(iodd);
            IEnumerable<ISignal> signals = CreateSignals(iodd);

            return _iolSensorIoddExtensionsFactory.Create(iodd, Identity, portDataItemAccessor, signals, _sensorVariableFactory, _variableChangeObserver);
        }

        /// <summary>
        /// Builds the access chain with Port.PortApi at the bottom, the change-observing decorator
        /// around it, the block-download decorator around that, and the accessor on top. The
        /// observer and the block-download decorator both receive the IODD's data items.
        /// </summary>
        private IDataItemAccessor CreateDataItemAccessor(Iodd iodd)
        {
            _variableChangeObserver = new NotifyingVariableChangeObserver(iodd.Variables.Enumerate());
            _variableChangeObserver.ModifyingWriteEvent += VariableChangeObserver_ModifyingWriteEvent;
            _variableChangeObserver.WriteEvent += VariableChangeObserver_WriteEvent;

            _changeObservingDecorator = new ChangeObservingPortApiDecorator(Port.PortApi);
            _changeObservingDecorator.AddObserver(_variableChangeObserver);

            _blockDownloadPortApiDecorator = new BlockDownloadPortApiDecorator(_changeObservingDecorator, iodd.Variables.Enumerate());
            return new PortDataItemAccessor(_blockDownloadPortApiDecorator);
        }

        /// <summary>
        /// Picks template signals from the port's signals, plus any current extension's. It takes
        /// the first signal whose name contains "PDI" and the first containing "PDO", each kept
        /// only if it is a ProcessDataSignal, and the first ProcessDataOutSignal whose name
        /// contains "PDO". Any that are missing stay null.
        /// </summary>
        private IEnumerable<ISignal> CreateSignals(Iodd iodd)
        {
            var signalsFromDevice = GetSignals().ToList();

            var pdiSignal = signalsFromDevice.FirstOrDefault(s => s.Name.Contains("PDI")) as ProcessDataSignal;
            var pdoSignal = signalsFromDevice.FirstOrDefault(s => s.Name.Contains("PDO")) as ProcessDataSignal;
            var pdoOutSignal = signalsFromDevice.OfType<ProcessDataOutSignal>().FirstOrDefault(s => s.Name.Contains("PDO"));

            var signalFactory = new IoddSignalFactory(pdiSignal, pdoSignal, pdoOutSignal, iodd, _metaDataBuilder);
            return signalFactory.Create();
        }

        /// <summary>
        /// Each modifying write gets a new token source. Dispose cancels only the most recent one,
        /// so the refresh started by the last write can observe cancellation when the sensor goes
        /// away.
        /// </summary>
        private void VariableChangeObserver_ModifyingWriteEvent(object sender, VariableChangedEventArgs e)
        {
            _variableRefreshCTS = new CancellationTokenSource();
            VariablesRefreshTriggered?.Invoke(this, new VariableRefreshTriggeredEventArgs(_variableRefreshCTS.Token));
        }

        private void VariableChangeObserver_WriteEvent(object sender, VariableChangedEventArgs e)
        {
            VariableWrittenEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Port_StateChanged(object sender, IoLinkPortStateChangedEventArgs e)
        {
            Logger.Debug($"Port_StateChanged - Enter => {e.NewState}");
            // True only for the Operational state and false for any other state.
            IsOperational = e.NewState == IoLinkPortState.Operational;
            Logger.Debug("Port_StateChanged - Leave");
        }

        private void SupportEvents_EventsOccured(object sender, EventOccuredEventArgs e)
        {
            // Queued before the event is raised, so a handler that reads Events already sees this
            // entry.
            _events.Add(e.Event);
            EventOccurred?.Invoke(this, e);
        }
    }
}
