using Ralrarex.Common.Devices.IoLink.Variables;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Base for sensors built from a flex description. Identity is fixed at construction; Id is the
    /// description's device id as a decimal string, and a connected device is accepted only if its
    /// read product id prints as that same string.
    /// </summary>
    public abstract class FlexSensor : ModelPropertyChangedBase, IFlexSensor
    {
        protected readonly ILogger _logger = Logger<FlexSensor>.Create();
        private readonly Func<Task> _doPowerCycle;
        private readonly INotifyingVariableChangeObserver _variableChangeObserver;
        private readonly List<ISensorVariable> _variables;
        private ISignal[] _signals;
        private CancellationTokenSource _variableRefreshCTS;

        public event EventHandler SensorDisposingEvent;

        public event EventHandler<VariableRefreshTriggeredEventArgs> VariablesRefreshTriggered;

        public bool SuspendChangeObserver
        {
            // Write-only. While true, the observer is told to suppress its modifying-write event,
            // so no refresh is triggered.
            set => _variableChangeObserver.SuppressModifyingWriteEvent = value;
        }

        /// <summary>
        /// Format arguments are, in order, the read id, the expected Id and the device Name.
        /// </summary>
        protected string ProductIdErrorMessage = "Read id {0} does not match expected id {1} of device {2}.";

        /// <summary>
        /// Gets a value indicating whether a flex sensor is operational.
        /// </summary>
        public bool IsOperational => true;

        /// <summary>
        /// Gets a value indicating whether a flex sensor has a description loaded.
        /// </summary>
        public bool HasDescription => true;

        /// <summary>
        /// Gets a collection of member variables that belong to a flex sensor.
        /// </summary>
        public IEnumerable<ISensorVariable> Variables => _variables;

        /// <summary>
        /// Gets flex sensor identity containing all identification data as property.
        /// </summary>
        public IIdentity Identity { get; }

        /// <summary>
        /// Gets the device hierarchy.
        /// </summary>
        public IEnumerable<IDevice> SubDevices => Enumerable.Empty<IDevice>();

        /// <summary>
        /// Gets the identifier of the device.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the device id from the description.
        /// </summary>
        public uint DeviceId { get; }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the loaded description of the device.
        /// </summary>
        public FlexDescription Description { get; }

        /// <summary>
        /// Gets a value indicating whether a sensor power cycle is supported.
        /// </summary>
        public bool PowerCycleSupported => _doPowerCycle != null;

        /// <summary>
        /// Gets the compatibility id of a device description.
        /// </summary>
        /// <remarks>
        /// Is used to compare the compatibility of the description of this device with another sensor or description.
        /// </remarks>
        public string CompatibilityId => (Identity as FlexDeviceIdentity)?.CompatibilityId ?? string.Empty;

        /// <summary>
        /// Subclasses may override this to look up the product id under a different variable id.
        /// </summary>
        protected virtual string ProductIdKey => "ProductId";

        protected FlexSensor(
            FlexDescription flexDescription,
            DeviceInfo deviceInfo,
            List<ISensorVariable> variables,
            Func<Task> doPowerCycle,
            INotifyingVariableChangeObserver variableChangeObserver)
        {
            _variables = variables;
            _doPowerCycle = doPowerCycle;
            _variableChangeObserver = variableChangeObserver;

            Description = flexDescription;
            Identity = new FlexDeviceIdentity(deviceInfo);

            // Id keeps the numeric device id as text so ValidateProductId can compare it with the
            // read value, e.g. 4711 becomes "4711".
            Id = $"{flexDescription.DeviceDescription.DeviceId}";
            DeviceId = flexDescription.DeviceDescription.DeviceId;
            Name = flexDescription.DeviceDescription.Name;

            // Unsubscribed again in Dispose; until then the observer holds a reference to this
            // sensor.
            _variableChangeObserver.ModifyingWriteEvent += VariableChangeObserver_ModifyingWriteEvent;
        }

        public void Dispose()
        {
            // Cancels the token handed out by the most recent refresh trigger. Earlier sources are
            // not kept and so are not cancelled here.
            _variableRefreshCTS?.Cancel();
            _variableChangeObserver.ModifyingWriteEvent -= VariableChangeObserver_ModifyingWriteEvent;
            // Raised last, after the observer subscription is gone, so listeners see no further
            // refresh triggers.
            OnSensorDisposingEvent();
        }

        /// <summary>
        /// Gets the variable of the flex sensor via the variable ID. 
        /// </summary>
        /// <param name="variableId">The string identifier of the variable</param>
        /// <param name="subIndex">The subindex.</param>
        /// <typeparam name="T">The target type of the requested variable.</typeparam>
        /// <returns>Returns the variable; throws if variable ID is unknown. </returns>
        public T GetVariable<T>(string variableId, int subIndex = 0) where T : ISensorVariable
        {
            // Unlike the overload without subIndex, this one turns an unknown id into an exception
            // rather than returning null.
            var variable = _variables.GetVariable<T>(variableId, subIndex);
            if (variable == null)
            {
                throw new Exception($"Variable '{variableId}' does not exist!");
            }
            return variable;
        }

        /// <summary>
        /// Throws if the product id variable is absent, if it cannot be read after one retry, or if
        /// its value does not match Id.
        /// </summary>
        public void CheckIfCorrectSensorConnected()
        {
            var productIdVariable = Variables.FirstOrDefault(x => x.Id.Equals(ProductIdKey));

            if (productIdVariable == null)
            {
                _logger.Warning($"ProductId ID not found in variables of device {Name}.");
                throw new ArgumentNullException("ProductId", "ProductId ID not found in variables.");
            }

            productIdVariable.ReadFromDevice();

            if (productIdVariable.State.Type == VariableState.Error)
            {
                _logger.Warning("Failed to do sensor connection check, retry started.");
                // Retry, as even the production computer sometimes need multiple tries to succeed.
                productIdVariable.ReadFromDevice();
            }

            // A second failure is final; only one retry is made.
            if (productIdVariable.State.Type == VariableState.Error)
            {
                _logger.Warning($"Variable {ProductIdKey} couldn't read successfully after retry.");
                throw new InvalidOperationException("Variable couldn't read successfully.");
            }

            ValidateProductId(productIdVariable);
        }

        public virtual void PerformMeasurement(ISensorVariable measurementVariable)
        {
            if (measurementVariable != null && measurementVariable.IsReadable)
            {
                measurementVariable.ReadFromDevice();
            }
        }

        public async Task DoPowerCycle()
        {
            if (_doPowerCycle != null)
            {
                await _doPowerCycle.Invoke();
            }
        }

        /// <summary>
        /// Gets the variable of the flex sensor via the variable ID. 
        /// </summary>
        /// <param name="variableId">The string identifier of the variable</param>
        /// <typeparam name="T">The target type of the requested variable.</typeparam>
        /// <returns>Returns the variable or null if variable ID is unknown. </returns>
        public T GetVariable<T>(string variableId) where T : ISensorVariable
        {
            // Returns null for an unknown id instead of throwing.
            return _variables.GetVariable<T>(variableId);
        }

        /// <summary>
        /// Gets the variable whose data item has the given index; Flex variables have no sub
        /// indices. Returns null if no variable has that index.
        /// </summary>
        public T GetVariable<T>(int variableIndex, int subIndex = 0) where T : ISensorVariable
        {
            return _variables.OfType<T>().FirstOrDefault(v => v.Item?.Index == variableIndex);
        }

        protected virtual void OnSensorDisposingEvent()
        {
            SensorDisposingEvent?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void ValidateProductId(ISensorVariable productIdVariable)
        {
            // Only a ulong? variable can yield a value; any other variable type gives null here
            // and is rejected below.
            var readProductId = (productIdVariable as ISensorVariable<ulong?>)?.Value;
            var message = string.Format(ProductIdErrorMessage, readProductId, Id, Name);
            // Compares decimal text, so a read value of 4711 matches an Id of "4711".
            if (!readProductId.HasValue || !Id.Equals(readProductId.ToString()))
            {
                _logger.Warning(message);
                throw new ArgumentException(message);
            }
        }

        private void VariableChangeObserver_ModifyingWriteEvent(object sender, VariableChangedEventArgs e)
        {
            // A new source replaces the field on every modifying write. Only the latest one is
            // cancelled on Dispose.
            _variableRefreshCTS = new CancellationTokenSource();
            VariablesRefreshTriggered?.Invoke(this, new VariableRefreshTriggeredEventArgs(_variableRefreshCTS.Token));
        }

        public IEnumerable<ISignal> GetSignals()
        {
            // Built once and cached, so variables added to the list later never become signals.
            if (_signals == null)
            {
                // Only variables flagged for cyclic update are taken, and only the plain part
                // (Item2) of the composite/plain split.
                var cyclicMeasurementVariables = _variables
                    .Where(x => x.Item.GetValue<CyclicUpdateMetaData, bool>()).ExtractCompositeAndPlainVariables().Item2;
                _signals = cyclicMeasurementVariables.Select(CreateSignalFromVariable).ToArray();
            }
            return _signals;
        }

        private ISignal CreateSignalFromVariable(ISensorVariable variable)
        {
            // Null values of nullable types map to the type's default (false, 0,
            // DateTime.MinValue). Strings and byte arrays pass through unchanged, nulls included.
            // Any other variable type throws.
            return variable switch
            {
                ISensorVariable<bool?> vBool =>
                    new VariableToSignalAdapter<bool, bool?>(vBool, value => value ?? default),
                ISensorVariable<long?> vLong =>
                    new VariableToSignalAdapter<long, long?>(vLong, value => value ?? default),
                ISensorVariable<ulong?> vULong =>
                    new VariableToSignalAdapter<ulong, ulong?>(vULong, value => value ?? default),
                ISensorVariable<float?> vFloat =>
                    new VariableToSignalAdapter<float, float?>(vFloat, value => value ?? default),
                ISensorVariable<string> vString =>
                    new VariableToSignalAdapter<string, string>(vString, value => value),
                ISensorVariable<byte[]> vByteArray =>
                    new VariableToSignalAdapter<byte[], byte[]>(vByteArray, value => value),
                ISensorVariable<DateTime?> vDateTime =>
                    new VariableToSignalAdapter<DateTime, DateTime?>(vDateTime, value => value ?? default),
                ISensorVariable<TimeSpan?> vTimeSpan =>
                    new VariableToSignalAdapter<TimeSpan, TimeSpan?>(vTimeSpan, value => value ?? default),
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
