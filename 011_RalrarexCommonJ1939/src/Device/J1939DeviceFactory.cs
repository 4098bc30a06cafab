/*
 * Builds a ready-to-use J1939Device from a transport layer, identity and configuration. It wraps
 * the transport in an application layer, fetches the SPN and DBC descriptions for the identity and
 * parses them together. SPN descriptions become sensor variables, and DBC signals become data
 * items and signals fed from one process-data subject. After the device exists, a baud-rate
 * handler and, for DBC-backed devices, PGN change listeners are attached; both act only when the
 * application firmware version contains "R600V". ChangeSignalPgn is the callback those listeners
 * run to redirect signal decoding when a PGN variable changes.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.J1939.Device.BaudRateHandler;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.J1939.Import.Spn;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Import.IoLink.DataItem;
using DbcParserLib.Model;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using Ralrarex.Common.J1939.Signals;

namespace Ralrarex.Common.J1939.Device;

public class J1939DeviceFactory : IJ1939DeviceFactory
{
    /// <summary>
    /// These two SPN indices are matched against each variable's IndexMetaData value in
    /// CreateBaudRateHandler to find the bus-speed variables.
    /// </summary>
    private const uint R600VBusSpeedInheritSpnIndex = 517027;
    private const uint R600VBusSpeedSpnIndex = 517018;
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<J1939DeviceFactory>.Create();
    private readonly IDbcFilesProvider _dbcFilesProvider;
    private readonly IJ1939DescriptionParser _descriptionParser;
    /// <summary>
    /// Optional; every use goes through ?. so without a service, errors are only logged.
    /// </summary>
    private readonly INotificationService? _notificationService;
    private readonly IScheduler _scheduler;
    private readonly ISpnFileProvider _spnFileProvider;

    public J1939DeviceFactory(IJ1939DescriptionParser descriptionParser, IDbcFilesProvider dbcFilesProvider, ISpnFileProvider spnFileProvider, IScheduler scheduler, INotificationService? notificationService = null)
    {
        _descriptionParser = descriptionParser;
        _dbcFilesProvider = dbcFilesProvider;
        _spnFileProvider = spnFileProvider;
        _scheduler = scheduler;
        _notificationService = notificationService;
    }

    /// <summary>
    /// Order matters: the device must hold its variables before CreateBaudRateHandler searches
    /// device.Variables, and PGN listeners are only added when DBC content exists, because
    /// ChangeSignalPgn dereferences SignalInterpreter with the null-forgiving operator.
    /// </summary>
    public J1939Device CreateDevice(
        ITransportLayer transportLayer,
        J1939DeviceIdentity identity,
        J1939DeviceConfiguration configuration)
    {
        // Stays empty when the parser returns null or no SPN content, so the device is still
        // built, just without variables.
        var sensorVariables = new List<ISensorVariable>();

        var applicationLayer = new ApplicationLayer(transportLayer, configuration.Address);
        var dataItemAccessor = new DataItemAccessor(applicationLayer);
        var dataItemFactory = new DataItemFactory();
        var sensorVariableFactory = new SensorVariableFactory();

        // Both lookups are keyed by the identity; their results go to the parser, whose result may
        // be null, hence the ?. checks below.
        var spnFileInfo2 = _spnFileProvider.GetSpnFile(identity);
        var dbcFile = _dbcFilesProvider.GetDbcFile(identity);

        var description = _descriptionParser.ParseDescription(spnFileInfo2, dbcFile);

        if (description?.SpnContent is { } spnFileContent)
        {
            sensorVariables = CreateSensorVariables(spnFileContent, dataItemFactory, sensorVariableFactory, dataItemAccessor);
        }

        // The same subject instance is handed to the process-data signal and stored on the device
        // as ProcessDataSource, so both refer to one sample stream.
        var processDataSource = new Subject<Sample<ProcessData>>();
        var processDataSignal = new ProcessDataSignal("R600VProcessDataSignal", "ProcessData", null, processDataSource, _scheduler);
        var (signalDataItems, sensorSignals) = this.CreateSensorSignals(dataItemFactory, processDataSignal, description?.DbcContent);

        var sensorDevice = new J1939Device(description, sensorVariables, sensorSignals, identity, configuration, transportLayer, applicationLayer)
        {
            ProcessDataSource = processDataSource,
            SignalInterpreter = description?.DbcContent is { } dbcContent2 ? new SignalInterpreter(dbcContent2) : null,
            SignalDataItems = signalDataItems
        };

        CreateBaudRateHandler(sensorDevice);

        if (description?.DbcContent is not null)
        {
            // The DBC file name is the key used to find the matching entry in VariablePgnMappings.
            AddPgnChangeHandler(sensorDevice, dbcFile.Name);
        }

        return sensorDevice;
    }

    /// <summary>
    /// All sensor variables are created and appended to device
    /// </summary>
    /// <param name="spnFileContent">Spn descriptions, which are needed to create variables and successfully stream sensor data</param>
    /// <param name="dataItemFactory">Creates corresponding data item for all spn descriptions</param>
    /// <param name="dataItemAccessor">Access to the physical data items to get and set data</param>
    /// <returns>Generated list of sensor variables</returns>
    public List<ISensorVariable> CreateSensorVariables(
        ISpnFileContent spnFileContent,
        IDataItemFactory dataItemFactory,
        ISensorVariableFactory sensorVariableFactory,
        IDataItemAccessor dataItemAccessor)
    {
        var sensorVariables = new List<ISensorVariable>();

        foreach (var spnDescription in spnFileContent.SpnDescriptions)
        {
            // Every description gets a fresh data item, while all variables share the one accessor
            // and so reach the device through the same application layer.
            var dataItem = dataItemFactory.CreateDataItem(spnDescription);

            var variable = sensorVariableFactory.Create(dataItem, dataItemAccessor);

            // The factory makes no variable for some types (it returns null for them).
            sensorVariables.AddIfNotNull(variable);
        }

        return sensorVariables;
    }

    /// <summary>
    /// Runs as the callback of each PgnVariableChangeListener. It returns quietly if the device is
    /// not a J1939Device, the PGN variable is not an unsigned integer, or its value is still null
    /// after a read. It reads from the device only when the variable is not already in sync. Errors
    /// from reading the destination address or from the interpreter are logged, sent to the
    /// notification service and rethrown to the caller.
    /// </summary>
    private void ChangeSignalPgn(
        IJ1939Device device,
        ISensorVariable pgnSensorVariable,
        ISensorVariable? destinationAddressSensorVariable,
        string messageNameInDbc)
    {
        if (device is not J1939Device j1939Device)
        {
            return;
        }

        if (pgnSensorVariable is not IUIntegerSensorVariable pgnUintSensorVariable)
        {
            return;
        }

        if (pgnUintSensorVariable.State.Type != VariableState.SyncWithDevice)
        {
            pgnUintSensorVariable.ReadFromDevice();
        }

        if (pgnUintSensorVariable.Value is null)
        {
            return;
        }

        // 255 is kept when no destination-address variable is configured; GetDestinationAddress
        // may still yield null, and that null is passed to the interpreter unchanged.
        byte? pdu1DestinationAddress = 255;
        if (destinationAddressSensorVariable is not null)
        {
            try
            {
                pdu1DestinationAddress = GetDestinationAddress(destinationAddressSensorVariable);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while reading the PDU1 destination address!");
                _notificationService?.NotifyError("Can not adapt PGN change", ex.Message);
                throw;
            }
        }

        try
        {
            // SignalInterpreter is set whenever DBC content exists, and only then are listeners
            // registered, so it is present when this callback runs.
            j1939Device.SignalInterpreter!.ChangeSignalPgn(
                (ushort)pgnUintSensorVariable.Value,
                messageNameInDbc,
                pdu1DestinationAddress);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error while changing RALRAREX signal processing. Probably a invalid PGN was defined");
            _notificationService?.NotifyError("Can not adapt PGN change", ex.Message);
            throw;
        }
    }

    private void AddPgnChangeHandler(J1939Device device, string dbcFileName)
    {
        // Takes the first mapping whose DbcFileName equals the name exactly; string.Equals is
        // ordinal and case-sensitive, so "A.dbc" does not match "a.dbc".
        var messageInfo = VariablePgnMappings.DbcMessageInfos
            .FirstOrDefault(x => x.DbcFileName.Equals(dbcFileName));
        if (messageInfo is null)
        {
            Logger.Debug($"Could not find file name ({dbcFileName}) in VariablePgnMappings");
            return;
        }

        if (!IsSensorR600VDevice(device))
        {
            return;
        }

        foreach (var messageNameInDbc in messageInfo.DbcMessageInfos)
        {
            // Entries of the form (null, 0) are skipped; every other entry gets its own listener,
            // and all of them share the mapping's destination-address SPN.
            if (messageNameInDbc is { Item1: null, Item2: 0 })
            {
                continue;
            }

            device.PgnVariableChangeListeners.Add(
                new PgnVariableChangeListener(
                    device,
                    messageNameInDbc,
                    messageInfo.DestinationAddressSpn,
                    ChangeSignalPgn));
        }
    }

    /// <summary>
    /// Creates a list of sensor variables and sensor signals
    /// A DataItem is needed to create each signal. Since each sensor variabe is derived from a DataItem
    /// a shared creator for both purposes is required to avoid redundant creation
    /// </summary>
    /// <param name="dataItemFactory">Factory to create data items</param>
    /// <param name="processDataSignal">Process data signal is ued to pick up parsed signals with the correct reference</param>
    /// <param name="dbcContent">Existing dbc content with all dbc signal descriptions</param>
    /// <returns>A list of sensor variables and a list of correlated sensor signals</returns>
    private (IEnumerable<IDataItem>, IEnumerable<ISignal>) CreateSensorSignals(
        IDataItemFactory dataItemFactory,
        ProcessDataSignal processDataSignal,
        IDbcContent? dbcContent)
    {
        // Without DBC content, both sequences are empty and the device gets no signals.
        if (dbcContent is null)
        {
            return (Enumerable.Empty<IDataItem>(), Enumerable.Empty<ISignal>());
        }

        // Create a data item for each signal
        var signalDataItems = dbcContent.GetAllSignalsFromDbcFile()
            .Select(dataItemFactory.CreateDataItem)
            .ToList();

        // Create a signal for each data item
        var dbcSignalsFactory = new DbcSignalsFactory();
        // The signals are built from the same data-item list that is returned, so SignalDataItems
        // and the signals describe the same DBC signals.
        List<ISignal> sensorSignals = dbcSignalsFactory.Create(processDataSignal, signalDataItems).ToList();


        return (signalDataItems.ToList(), sensorSignals.ToList());
    }

    /// <summary>
    /// Returns null when the variable is not an unsigned integer or has no value after an optional
    /// device read; otherwise the value is cast to a byte.
    /// </summary>
    private static byte? GetDestinationAddress(ISensorVariable destinationAddressSensorVariable)
    {
        if (destinationAddressSensorVariable is not IUIntegerSensorVariable destinationAddress)
        {
            return default;
        }

        if (destinationAddress.State.Type != VariableState.SyncWithDevice)
        {
            destinationAddress.ReadFromDevice();
        }

        if (destinationAddress.Value is null)
        {
            return default;
        }

        return (byte)destinationAddress.Value.Value;
    }

    /// <summary>
    /// A device whose firmware is not R600V is left untouched. An R600V device that lacks either
    /// bus-speed variable gets its configured baud rate forced to 250 and no handler. Otherwise,
    /// both variables go to an R600VBaudRateHandler. The lookups also filter by generic type,
    /// ulong? for inherit and long? for mode, so a variable with the right index but another type
    /// counts as missing.
    /// </summary>
    private static void CreateBaudRateHandler(J1939Device device)
    {
        if (!IsSensorR600VDevice(device))
        {
            return;
        }

        var canBusSpeedInheritEnableVariable = device.Variables?.FirstOfType<ISensorVariable<ulong?>>(x => x.Item.GetValue<IndexMetaData, int>() == R600VBusSpeedInheritSpnIndex);
        var canBusSpeedModeVariable = device.Variables?.FirstOfType<ISensorVariable<long?>>(x => x.Item.GetValue<IndexMetaData, int>() == R600VBusSpeedSpnIndex);

        if (canBusSpeedModeVariable is null || canBusSpeedInheritEnableVariable is null)
        {
            // Names only the missing SPNs; with just the mode variable absent, the text ends
            // "CANBusSpeedMode (517018) " followed by an empty second part.
            var message = "Baud rate can not be changed for this device! The following necessary device SPNs are not available: " +
                            (canBusSpeedModeVariable is null ? $"CANBusSpeedMode ({R600VBusSpeedSpnIndex})" : "") +
                            " " +
                            (canBusSpeedInheritEnableVariable is null ? $"CANBusSpeedInheritEnable ({R600VBusSpeedInheritSpnIndex})" : "");
            Logger.Debug(message);
            device.Configuration.BaudRate = BaudRate.BaudRate250;
            return;
        }

        device.BaudRateHandler = new R600VBaudRateHandler(canBusSpeedModeVariable, canBusSpeedInheritEnableVariable);
    }

    /// <summary>
    /// The check needs a J1939DeviceIdentity and uses ordinal, case-sensitive Contains, so
    /// "X-R600V-1" matches and "r600v" does not.
    /// </summary>
    private static bool IsSensorR600VDevice(J1939Device sensor)
    {
        if (sensor.Identity is not J1939DeviceIdentity identity)
        {
            return false;
        }

        return identity.ApplicationFirmwareVersion is not null && identity.ApplicationFirmwareVersion.Contains("R600V");
    }
}
