/*
 * Represents one J1939 device on a CAN bus by combining its description, variables, signals and
 * identity with a transport layer and an application layer. The constructor hooks the
 * destination-address variable and subscribes to PDU and DTC events from the layers. Incoming PDUs
 * and DM1 messages are forwarded only when their source address matches Configuration.Address.
 * PDUs are decoded by SignalInterpreter and pushed into ProcessDataSource, and both of these must
 * be assigned after construction before any samples flow. Parameter reset, storing volatile
 * parameters and baud-rate changes go through the layers, variables and baud-rate handler, and
 * Dispose detaches from the layers and disposes the application layer and listeners.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.J1939.Device.BaudRateHandler;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Device.Parameters;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.J1939.Protocol;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.J1939.Signals;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.J1939.Device
{
    /// <summary>
    /// This class is used to interact with J1939 devices over CAN.
    /// </summary>
    public class J1939Device : IJ1939Device
    {
        /// <summary>
        /// Index metadata value that marks the variable used to store volatile parameters. Both
        /// SaveBufferedParameters and CanDeviceStoreVolatileParameters match on it.
        /// </summary>
        private const int SetDefaultValueSpn = 520_001;

        private readonly IApplicationLayer _applicationLayer;
        private readonly ITransportLayer _transportLayer;
        private IBaudRateHandler _baudRateHandler;
        /// <summary>
        /// Set only when a variable with the Id "CAN PDU1 destination address" exists. While it is
        /// null, DataReceiveState is never updated.
        /// </summary>
        private IUIntegerSensorVariable _destinationAddressVariable;

        private static readonly ILogger Logger = Logging.Logger<J1939Device>.Create();

        /// <summary>
        /// The device owns these listeners: Dispose disposes each one and then empties the list.
        /// </summary>
        public List<PgnVariableChangeListener> PgnVariableChangeListeners { get; } = new List<PgnVariableChangeListener>();

        /// <summary>
        /// Initializes a new instance of the <see cref="J1939Device"/> class.
        /// </summary>
        /// <param name="description">The description of the device.</param>
        /// <param name="sensorVariables">The variables of the device.</param>
        /// <param name="sensorSignals">The signals of the device.</param>
        /// <param name="identity">The device identity containing name, part number, firmware version, etc.</param>
        /// <param name="configuration">Configuration for the device</param>
        /// <param name="transportLayer">J1939 transportLayer instance</param>
        /// <param name="applicationLayer">J1939 application instance</param>
        public J1939Device(
            J1939Description description,
            IEnumerable<ISensorVariable> sensorVariables,
            IEnumerable<ISignal> sensorSignals,
            J1939DeviceIdentity identity,
            J1939DeviceConfiguration configuration,
            ITransportLayer transportLayer,
            IApplicationLayer applicationLayer)
        {
            Description = description;
            _transportLayer = transportLayer;
            _applicationLayer = applicationLayer;
            Name = "J1939_Device_" + identity.Name;
            Id = identity.UniqueId;
            SubDevices = new List<IDevice>();
            Variables = sensorVariables;

            // Must follow the assignment of Variables, because it searches them. No initial check
            // is made, so DataReceiveState keeps its default value until the variable first raises
            // ValueChanged.
            TryToAddDestinationAddressCheck();

            SensorSignals = sensorSignals;
            Identity = identity;
            Configuration = configuration;

            // These subscriptions are removed in Dispose; until then the layers keep a reference
            // to this device.
            _transportLayer.PduReceived += TransportLayer_PduReceived;
            _applicationLayer.DtcReceived += ApplicationLayer_DtcReceived;
        }

        #region Events

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc/>
        public event EventHandler SensorDisposingEvent;

        /// <inheritdoc/>
        public event EventHandler<VariableRefreshTriggeredEventArgs> VariablesRefreshTriggered;

        /// <inheritdoc/>
        public event EventHandler<DtcReceivedEventArgs> DtcReceived;

        /// <summary>
        /// Event to notify if an data receive state is changed.
        /// </summary>
        public event EventHandler<DataReceiveStateEventArgs> DataReceiveStateChanged;

        #endregion

        /// <inheritdoc/>
        public DataReceiveState DataReceiveState { get; private set; }

        /// <summary>
        /// Handles the change of the baud rate.
        /// </summary>
        public IBaudRateHandler BaudRateHandler
        {
            get => _baudRateHandler;
            set
            {
                // Assigning a handler copies its current baud rate into Configuration, so
                // Configuration must already be set. Assigning null leaves Configuration.BaudRate
                // unchanged.
                _baudRateHandler = value;
                if (_baudRateHandler != null)
                {
                    Configuration.BaudRate = _baudRateHandler.GetBaudRate();
                }
            }
        }

        /// <inheritdoc />
        public Subject<Sample<ProcessData>> ProcessDataSource { get; set; }

        /// <inheritdoc />
        public SignalInterpreter SignalInterpreter { get; set; }

        /// <inheritdoc />
        public IEnumerable<ISignal> SensorSignals { get; }

        /// <inheritdoc/>
        public IEnumerable<Ralrarex.Common.Import.IoLink.DataItem.IDataItem> SignalDataItems { get; set; }

        /// <summary>
        /// Gets the description of the device given by "dbc"-format.
        /// </summary>
        public J1939Description Description { get; }

        /// <inheritdoc />
        public bool HasVariables => !Variables.ToList().IsNullOrEmpty();

        /// <inheritdoc />
        public bool HasSignals => !GetSignals().ToList().IsNullOrEmpty();

        /// <inheritdoc />
        public IIdentity Identity { get; }

        /// <inheritdoc />
        public IEnumerable<ISensorVariable> Variables { get; }

        /// <inheritdoc />
        public IEnumerable<IDevice> SubDevices { get; }

        /// <inheritdoc />
        public string CompatibilityId
        {
            get
            {
                // Parses the firmware version and joins it to the part number with a single space.
                // Null is returned when the identity is not a J1939DeviceIdentity or its firmware
                // version is empty.
                if (Identity is J1939DeviceIdentity identity)
                {
                    if (identity.ApplicationFirmwareVersion.IsNullOrEmpty())
                    {
                        return null;
                    }

                    return $"{R600VFirmwareVersion.CreateFromString(identity.ApplicationFirmwareVersion)} {identity.PartNumber}";
                }
                return null;
            }
        }

        /// <summary>
        /// Dummy implementation of <see cref="ISensor.IsOperational"/>. This property can not be used for J1939 devices..
        /// </summary>
        public bool IsOperational => true;

        /// <inheritdoc/>
        public bool HasDescription => Description != null;

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public J1939DeviceConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; }

        /// <inheritdoc/>
        public IEnumerable<ISignal> GetSignals()
        {
            return SensorSignals;
        }

        /// <inheritdoc/>
        public T GetVariable<T>(string variableId, int subIndex = 0)
            where T : ISensorVariable
        {
            // Both overloads delegate to the collection lookup on Variables, by Id or by index,
            // with an optional sub-index.
            return Variables.GetVariable<T>(variableId, subIndex);
        }

        /// <inheritdoc/>
        public T GetVariable<T>(int variableIndex, int subIndex = 0)
            where T : ISensorVariable
        {
            return Variables.GetVariable<T>(variableIndex, subIndex);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            if (_destinationAddressVariable != null)
            {
                _destinationAddressVariable.ValueChanged -= DestinationAddressVariable_ValueChanged;
            }

            // Subscribers receive SensorDisposingEvent while the device is still attached to both
            // layers and before the application layer is disposed.
            SensorDisposingEvent?.Invoke(this, EventArgs.Empty);
            _transportLayer.PduReceived -= TransportLayer_PduReceived;
            _applicationLayer.DtcReceived -= ApplicationLayer_DtcReceived;
            // The application layer is disposed here, while the transport layer is only
            // unsubscribed from.
            _applicationLayer.Dispose();

            foreach (var pgnVariableChangeListener in PgnVariableChangeListeners)
            {
                pgnVariableChangeListener.Dispose();
            }

            PgnVariableChangeListeners.Clear();
        }

        /// <summary>
        /// Reset all Parameters of device to default.
        /// </summary>
        public async Task ResetDeviceParameters()
        {
            Logger.Debug($"Resetting parameters to default at sensor with address 0x{Configuration.Address:X}");

            // The lookup needs an exact Id match, and a device without this variable causes an
            // exception instead of a silent return.
            var resetVariable = Variables.FirstOrDefault(variable => variable.Id.Equals("SPN Restore Defaults"));
            if (resetVariable == null)
            {
                throw new Exception("Device does not support a parameter reset.");
            }

            // The metadata string holds hex bytes separated by spaces. For example, "0x0A 0xFF"
            // becomes the tokens "0A" and "FF", which are parsed to 10 and 255. A double space
            // yields an empty token, which Convert.ToByte rejects.
            var values =
                resetVariable.Item
                    .GetValue<ResetValuesMetaData, string>()
                    .Replace("0x", string.Empty)
                    .Split(' ');

            foreach (var value in values)
            {
                var numValue = Convert.ToByte(value, 16);
                // Each byte is sent as its own write to the same address, which is taken from the
                // reset variable's index metadata.
                await _applicationLayer.WriteMemoryByAddress(
                    (uint)resetVariable.Item.GetValue<IndexMetaData, int>(),
                    new[] { numValue });

                // Device needs 10ms between messages.
                await Task.Delay(10);
            }

            // After the writes, every readable variable is read again so cached values show the
            // restored defaults. A failed read is logged and skipped, so the remaining variables
            // are still refreshed.
            foreach (var variable in Variables)
            {
                if(!variable.IsReadable)
                {
                    continue;
                }

                try
                {
                    variable.ReadFromDevice();
                }
                catch (Exception e)
                {
                    Logger.Debug(e, "Error while reading variables from device. After device reset.");
                }
            }
        }
        /// <summary>
        /// Writes the index of each volatile SPN to the device's set-default variable.
        /// </summary>
        public void SaveBufferedParameters()
        {
            Logger.Debug($"Setting default values for volatile SPNs for device 0x{Configuration.Address:X}");

            // Without a set-default variable the method returns silently, unlike
            // ResetDeviceParameters, which throws.
            var setDefaultVariable = Variables.FirstOfType<ISensorVariable<ulong?>>(variable => variable.Item.GetValue<IndexMetaData, int>() == SetDefaultValueSpn);
            if (setDefaultVariable == null)
            {
                return;
            }

            // Volatile variables are handled one at a time: the target's Value is set and then
            // written. For indices 100 and 200, the device receives 100 and then 200 through the
            // same variable.
            foreach (var variable in Variables.Where(variable => variable.Item.GetValue<StorageClassMetaData, StorageClass>() == StorageClass.Volatile))
            {
                var index = variable.Item.GetValue<IndexMetaData, int>();
                setDefaultVariable.Value = (ulong)index;
                setDefaultVariable.WriteToDevice();
            }
        }

        /// <summary>
        /// Checks if the device has a set-default variable for storing volatile parameters.
        /// </summary>
        public bool CanDeviceStoreVolatileParameters()
        {
            // Uses the same index match as SaveBufferedParameters, restricted to variables of type
            // ulong?.
            return Variables.OfType<ISensorVariable<ulong?>>().Any(variable => variable.Item.GetValue<IndexMetaData, int>() == SetDefaultValueSpn);
        }

        /// <summary>
        /// Set the baud rate for the device.
        /// </summary>
        /// <param name="newBaudRate">new baud rate.</param>
        public void SetBaudRate(BaudRate newBaudRate)
        {
            // Throws when no handler has been assigned through BaudRateHandler, because the device
            // has no other way to change the rate.
            if (_baudRateHandler == null)
            {
                throw new Exception("No handler is defined for baud rate change.");
            }

            _baudRateHandler.SetBaudRate(newBaudRate);
        }

        private void TryToAddDestinationAddressCheck()
        {
            _destinationAddressVariable = Variables.OfType<IUIntegerSensorVariable>()
                .FirstOrDefault(x => x.Id.Equals("CAN PDU1 destination address"));

            if (_destinationAddressVariable != null)
            {
                _destinationAddressVariable.ValueChanged += DestinationAddressVariable_ValueChanged;
            }
        }

        private void DestinationAddressVariable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The check runs on every value change, so the reported state follows the current
            // destination address.
            CheckIfDataIsAvailable();
        }

        private void CheckIfDataIsAvailable()
        {
            if (_destinationAddressVariable == null)
            {
                return;
            }

            var currentAddress = _destinationAddressVariable.Value;

            // A null value means the address is not known yet, so Unknown is reported and the
            // address comparison below is skipped.
            if (currentAddress == null)
            {
                DataReceiveState = DataReceiveState.Unknown;
                DataReceiveStateChanged?.Invoke(this, new DataReceiveStateEventArgs(DataReceiveState));
                return;
            }

            // 255 is the J1939 global address, meaning PDU1 messages are broadcast and can be
            // received here. Any other address yields WrongDestinationAddress. The event is raised
            // on every check, even when the state has not changed.
            if (currentAddress == 255)
            {
                DataReceiveState = DataReceiveState.DataCanBeReceived;
            }
            else
            {
                DataReceiveState = DataReceiveState.WrongDestinationAddress;
            }
            DataReceiveStateChanged?.Invoke(this, new DataReceiveStateEventArgs(DataReceiveState));
        }

        private void ApplicationLayer_DtcReceived(object sender, DtcReceivedEventArgs e)
        {
            // The application layer reports DM1 messages from any node, so only those sent from
            // this device's address are re-raised.
            if (e.Dm01Message.SourceAddress == Configuration.Address)
            {
                DtcReceived?.Invoke(this, e);
            }
        }

        private void TransportLayer_PduReceived(object sender, PduReceivedEventArgs e)
        {
            // The transport layer delivers every PDU on the bus, so PDUs from other source
            // addresses are dropped first.
            if (!IsSourceAddressDeviceAddress(e.Pdu.Id))
            {
                return;
            }

            // Until both properties are assigned from outside, matching PDUs are silently
            // discarded.
            if (SignalInterpreter == null || ProcessDataSource == null)
            {
                return;
            }

            // Each decoded name/value pair becomes its own sample, stamped with the PDU's
            // timestamp and not the time of processing.
            var valuesFromCanFrame = SignalInterpreter.GetValuesFromCanFrame(e.Pdu);
            foreach (var tuple in valuesFromCanFrame)
            {
                ProcessDataSource.OnNext(new Sample<ProcessData>(new ProcessData(tuple.Name, tuple.Value), e.Pdu.TimeStamp));
            }
        }

        private bool IsSourceAddressDeviceAddress(Id id)
        {
            // Configuration is read on every call, so changing Configuration.Address takes effect
            // for the next PDU or DM1 message.
            return id.SourceAddress == Configuration.Address;
        }
    }
}
