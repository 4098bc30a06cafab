/*
 * Represents a sensor on an IO-Link port, together with the variables and signals described by its
 * IODD once one is assigned. InitializeAsync must run after construction: it exposes the event
 * queue, takes the port's API, tracks port state for IsOperational, and queues device events.
 * SetIodd builds the IODD extension: a change observer over the IODD variables is attached to a
 * decorator around the port API, so writes raise VariableWrittenEvent or VariablesModifiedEvent.
 * IODD signals are derived from the port's current process-data signals. Dispose detaches all of
 * this and disposes the queue, extension and decorator.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using EventOccuredEventArgs = Ralrarex.Common.PluginInterfaces.IoLinkMaster.EventOccuredEventArgs;


namespace Ralrarex.Common.Devices
{
    public class IoLinkSensor : ModelPropertyChangedBase, IIoLinkSensor, IIoddConsumer
    {
        private static readonly ILogger Logger = Logger<IoLinkSensor>.Create();

        private readonly Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceCompatibilityInformation _deviceCompatibilityInformation;

        private readonly IoLinkSensorIdentity _identity;
        private readonly IMetaDataBuilder _metaDataBuilder;
        private readonly ISensorVariableFactory _sensorVariableFactory;
        /// <summary>
        /// Every device event is appended here. Enumerating the collection through Events reads the
        /// queued events without removing them.
        /// </summary>
        private readonly BlockingCollection<Event> _events = new BlockingCollection<Event>();

        private ChangeObservingPortApiDecorator _decorator;
        private IIoLinkSensorIoddExtensions _ioddExt;
        
        private VariableChangeObserver _variableChangeObserver;

        public IoLinkSensor(IIoLinkPort port,  DeviceInfo deviceInfo, IMetaDataBuilder metaDataBuilder, ISensorVariableFactory sensorVariableFactory)
        {
            _metaDataBuilder = metaDataBuilder;
            _sensorVariableFactory = sensorVariableFactory;

            Port = port;
            _identity = new IoLinkSensorIdentity(deviceInfo);
            _deviceCompatibilityInformation = new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceCompatibilityInformation(this);
        }

        public IPortApi PortApi { get; private set; }

        public event EventHandler<EventOccuredEventArgs> EventOccurred;
        public event EventHandler VariableWrittenEvent;
        public event EventHandler VariablesModifiedEvent;
        public event EventHandler SensorDisposingEvent;

        /// <summary>
        /// Null when no IODD is assigned. The null-conditional only guards IoddExt, not the Iodd
        /// inside it.
        /// </summary>
        public string CurrentIodd {
            get { return this.IoddExt?.Iodd.PhysicalFileName; }}

        public IIdentity Identity => _identity;

        public string CompatibilityId { get { return _deviceCompatibilityInformation.CompatibilityId; } }

        public IEnumerable<IDevice> SubDevices => Enumerable.Empty<IDevice>();

        public IIoLinkPort Port { get; }

        public bool IsOperational { get; private set; }

        public IEnumerable<Event> Events { get; private set; }

        public bool HasIodd => IoddExt != null;

        public IIoLinkSensorIoddExtensions IoddExt
        {
            get
            {
                return _ioddExt;
            }
            // Disposes the previous extension before replacing it, so calling SetIodd again
            // releases the old one, and SetIodd(null) just removes it. Only the HasIodd change is
            // announced.
            private set
            {
                (_ioddExt as IDisposable)?.Dispose();

                _ioddExt = value;
                
                NotifyOfPropertyChange(nameof(HasIodd));
            }
        }

        public int DeviceId => _identity?.DeviceId ?? 0;

        public int VendorId => _identity?.VendorId ?? 0;
        public string ProductId => _identity?.ProductId;

        #region Functions
        /// <summary>
        /// SensorDisposingEvent is raised first, while the sensor is still intact. Event handlers
        /// are then detached before the queue is disposed, so a late device event cannot add to a
        /// disposed collection.
        /// </summary>
        public void Dispose()
        {
            SensorDisposingEvent?.Invoke(this, EventArgs.Empty);
            Port.StateChanged -= Port_StateChanged;
            if (PortApi is ISupportEvents support)
            {
                support.EventsOccured -= SupportEvents_EventsOccured;
            }

            _events.Dispose();

            (_ioddExt as IDisposable)?.Dispose();

            if (_variableChangeObserver != null)
            {
                _variableChangeObserver.ModifyingWriteEvent -= VariableChangeObserver_ModifyingWriteEvent;
                _variableChangeObserver.WriteEvent -= VariableChangeObserver_WriteEvent;
                _decorator?.RemoveObserver(_variableChangeObserver);
            }
            _decorator?.Dispose();
        }

        /// <summary>
        /// A null IODD yields a null extension, which clears the current one.
        /// </summary>
        public void SetIodd(Iodd iodd)
        {
            IoddExt = CreateIoddExt(iodd);
        }

        /// <summary>
        /// Returns a new list on each call, with the port's signals first and the IODD signals
        /// after them.
        /// </summary>
        public IEnumerable<ISignal> GetSignals()
        {
            var result = new List<ISignal>();
            result.AddRange(Port.GetSignals());
            if (IoddExt != null) result.AddRange(IoddExt.GetSignals());
            return result;
        }
        
        /// <summary>
        /// Returns default when there is no IODD or no variable has the given Id. Returns default
        /// too when the variable is not a T, because the InvalidCastException is caught. A subIndex
        /// of 0 means the whole variable.
        /// </summary>
        public T GetVariable<T>(string variableId, int subIndex = 0) where T : ISensorVariable
        {
            try
            {
                if (IoddExt == null) return default(T);

                var variable = IoddExt.Variables.FirstOrDefault(v => v.Id == variableId);

                if (subIndex != 0 && variable is ISensorVariable<IEnumerable<ISensorVariable>> svArray)
                {
                    // Array elements are found by a composed id, e.g. variable "V1" with sub-index
                    // 2 looks for "V1_SubIndex2".
                    var subIndexId = variableId + "_SubIndex" + subIndex;
                    variable = (T)svArray.Value.FirstOrDefault(v => v.Id == subIndexId);
                }

                return (T)variable;
            }
            catch(InvalidCastException ex)
            {
                return default(T);
            }
        }

        public T GetVariable<T>(int variableIndex, int subIndex = 0) where T : ISensorVariable
        {
            if (IoddExt == null) return default(T);

            // Variables without an Item are never matched. When no index matches, a null id is
            // passed on to the lookup by id.
            var variableId = IoddExt.Variables.FirstOrDefault(v => v.Item?.Index == variableIndex)?.Id;

            return GetVariable<T>(variableId, subIndex);
        }

        /// <summary>
        /// Completes synchronously. Until it runs, Events and PortApi are null and neither port
        /// state nor device events are tracked.
        /// </summary>
        internal Task InitializeAsync()
        {
            Events = _events;
            PortApi = Port.PortApi;
            Port.StateChanged += Port_StateChanged;

            // Only a port API that implements ISupportEvents delivers device events; otherwise the
            // queue stays empty.
            if (PortApi is ISupportEvents support)
            {
                support.EventsOccured += SupportEvents_EventsOccured;
            }

            return Task.CompletedTask;
        }
        #endregion

        #region Private Functions

        private IoLinkSensorIoddExtensions CreateIoddExt(Iodd iodd)
        {
            if (iodd == null)
            {
                return null;
            }

            var dataItemAccessor = CreateDataItemAccessor(iodd);
            var signals = CreateSignals(iodd);

            return new IoLinkSensorIoddExtensions(iodd, this.Identity, dataItemAccessor, signals, _sensorVariableFactory);
        }

        private IDataItemAccessor CreateDataItemAccessor(Iodd iodd)
        {
            // Each call replaces the observer and the decorator held in these fields, so Dispose
            // detaches only the most recently created pair.
            _variableChangeObserver = new VariableChangeObserver(iodd.Variables.Enumerate());
            _variableChangeObserver.ModifyingWriteEvent += VariableChangeObserver_ModifyingWriteEvent;
            _variableChangeObserver.WriteEvent += VariableChangeObserver_WriteEvent;

            // Wraps the port API read at this moment, so every data-item read and write made
            // through the accessor passes the decorator, and the observer sees it.
            _decorator = new ChangeObservingPortApiDecorator(Port.PortApi);
            _decorator.AddObserver(_variableChangeObserver);

            return new PortDataItemAccessor(_decorator);
        }
        private IEnumerable<ISignal> CreateSignals(Iodd iodd)
        {
            // Built before the new extension is assigned, so when an IODD is replaced these
            // signals still include the old extension's signals. Signals are picked by the first
            // name containing "PDI" or "PDO". `as` yields null if that first match is not a
            // ProcessDataSignal.
            var currentSignals = GetSignals().ToList();
            var pdiSignal = currentSignals.FirstOrDefault(s => s.Name.Contains("PDI")) as ProcessDataSignal;
            var pdoSignal = currentSignals.FirstOrDefault(s => s.Name.Contains("PDO")) as ProcessDataSignal;
            var currentProcessDataOutSignal = currentSignals.OfType<ProcessDataOutSignal>().FirstOrDefault(s => s.Name.Contains("PDO"));

            var createSensorSignalsUseCase = new IoddSignalFactory(pdiSignal, pdoSignal, currentProcessDataOutSignal, iodd, _metaDataBuilder);
            return createSensorSignalsUseCase.Create();
        }

        private void VariableChangeObserver_ModifyingWriteEvent(object sender, VariableChangedEventArgs e)
        {
            VariablesModifiedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void VariableChangeObserver_WriteEvent(object sender, VariableChangedEventArgs e)
        {
            VariableWrittenEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Port_StateChanged(object sender, IoLinkPortStateChangedEventArgs e)
        {
            Logger.Debug($"Port_StateChanged - Enter => {e.NewState}");
            // False until the first state change arrives, and true only while the port reports
            // Operational.
            IsOperational = e.NewState == IoLinkPortState.Operational;
            Logger.Debug("Port_StateChanged - Leave");
        }
        private void SupportEvents_EventsOccured(object sender, EventOccuredEventArgs e)
        {
            // The event is queued before it is re-raised, so handlers already find it in Events.
            _events.Add(e.Event);
            EventOccurred?.Invoke(this, e);
        }
        #endregion
    }
}
