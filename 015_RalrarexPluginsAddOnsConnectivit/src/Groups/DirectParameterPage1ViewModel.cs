/*
 * Shows the IO-Link direct parameter page 1 of the sensor selected in a generic sensor document.
 * UpdateCurrentItem binds to the new sensor's port, moving the StateChanged subscription off the
 * previous sensor, and reads the page at once if the port is already operational. Later
 * transitions into an operational state trigger a fresh read. Each read fetches the page bytes
 * from the port, decodes them with DirectParameterPage1.FromBytes and copies the fields into
 * bindable properties, turning cycle times, process data lengths and support flags into display
 * text. A failed read is logged as a warning and the previous values stay.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
using Ralrarex.Common.Devices.IoLink.DirectParameterPage1;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public class DirectParameterPage1ViewModel : 
        GroupContentViewModelBase
    {
        private static readonly ILogger Logger = Logger<DirectParameterPage1ViewModel>.Create();
        private int _deviceId;
        private string _isdu;
        private string _masterCycleTime;
        private string _minCycleTime;
        private MSequenceType _operateMode;
        private MSequenceType _preOperateMode;
        private string _processDataInLength;
        private string _processDataOutLength;
        private string _rawData;
        private string _revisionId;
        private IIoLinkSensor _sensor;
        private string _sioMode;
        private int _vendorId;


        /// <summary>
        /// Display text for the SIO mode and ISDU support flags.
        /// </summary>
        private const string TrueText = "Yes";
        private const string FalseText = "No";

        // RawData, DeviceId, VendorId, RevisionId, MinCycleTime, MasterCycleTime,
        // ProcessDataInLength, ProcessDataOutLength, SioMode, Isdu, PreOperateMode,
        // OperateMode
        public override string DisplayName => "Direct Parameter Page 1";

        /// <summary>
        /// Kept so its port subscription can be removed when another sensor is selected or on
        /// Dispose.
        /// </summary>
        public IIoLinkSensor Sensor
        {
            get => _sensor;
            set => Set(ref _sensor, value);
        }

        public string RawData
        {
            get => _rawData;
            set => Set(ref _rawData, value);
        }

        public int DeviceId
        {
            get => _deviceId;
            set => Set(ref _deviceId, value);
        }

        public int VendorId
        {
            get => _vendorId;
            set => Set(ref _vendorId, value);
        }

        public string RevisionId
        {
            get => _revisionId;
            set => Set(ref _revisionId, value);
        }

        public string MinCycleTime
        {
            get => _minCycleTime;
            set => Set(ref _minCycleTime, value);
        }

        public string MasterCycleTime
        {
            get => _masterCycleTime;
            set => Set(ref _masterCycleTime, value);
        }

        public string ProcessDataInLength
        {
            get => _processDataInLength;
            set => Set(ref _processDataInLength, value);
        }

        public string ProcessDataOutLength
        {
            get => _processDataOutLength;
            set => Set(ref _processDataOutLength, value);
        }

        public string SioMode
        {
            get => _sioMode;
            set => Set(ref _sioMode, value);
        }

        public string Isdu
        {
            get => _isdu;
            set => Set(ref _isdu, value);
        }

        public MSequenceType PreOperateMode
        {
            get => _preOperateMode;
            set => Set(ref _preOperateMode, value);
        }

        public MSequenceType OperateMode
        {
            get => _operateMode;
            set => Set(ref _operateMode, value);
        }

        /// <summary>
        /// The group appears only for a generic sensor document whose item is an IO-Link sensor.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is SensorGenericViewModel && item.ItemModel is IIoLinkSensor;

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // Items that are not IO-Link sensors leave the current sensor, its subscription and
            // the shown values unchanged.
            if (item.ItemModel is IIoLinkSensor sensor)
            {
                // Unsubscribing from the previous port first stops a stale port from triggering
                // reads; if the same sensor is selected again it is unsubscribed and resubscribed,
                // so the handler stays attached once.
                if (Sensor != null)
                {
                    Sensor.Port.PortApi.StateChanged -= PortStateChanged;
                }

                Sensor = sensor;
                Sensor.Port.PortApi.StateChanged += PortStateChanged;

                // Without this first read the page would stay blank until the port next enters an
                // operational state.
                if (PortApiBase.IsOperational(Sensor.Port.PortApi.OperationalState))
                {
                    UpdateSensorData();
                }
            }
        }

        public override void Dispose()
        {
            // Detaches from the port so a later state change does not call into the disposed view
            // model.
            base.Dispose();
            if (Sensor != null)
            {
                Sensor.Port.PortApi.StateChanged -= PortStateChanged;
            }
        }

        /// <summary>
        /// Only a transition to an operating state (as the masters name it) triggers a read; other
        /// states keep the last values shown.
        /// </summary>
        private void PortStateChanged(object sender, StateChangedEventArgs e)
        {
            if (PortApiBase.IsOperational(e.NewState))
            {
                UpdateSensorData();
            }
        }

        private void UpdateSensorData()
        {
            try
            {
                // The read and the decode both happen before any property is set, so if either
                // throws, all shown values stay as they were.
                var directParameterPage1 =
                    DirectParameterPage1.FromBytes(Sensor.Port.PortApi.ReadParameter(0, 0x00, 0x80));

                RawData = directParameterPage1.RawData;
                DeviceId = directParameterPage1.DeviceId;
                VendorId = directParameterPage1.VendorId;
                RevisionId = directParameterPage1.RevisionId;
                // Cycle times are shown as the decoded number plus " ms" in the current culture's
                // number format, e.g. 2.5 becomes "2.5 ms".
                MinCycleTime = GetCycleTimeString(directParameterPage1.MinCycleTime);
                MasterCycleTime = GetCycleTimeString(directParameterPage1.MasterCycleTime);
                ProcessDataInLength = GetProcessDataLengthString(directParameterPage1.ProcessDataIn);
                ProcessDataOutLength = GetProcessDataLengthString(directParameterPage1.ProcessDataOut);
                SioMode = directParameterPage1.SioModeSupported ? TrueText : FalseText;
                Isdu = directParameterPage1.IsduSupported ? TrueText : FalseText;
                PreOperateMode = directParameterPage1.PreOperateMode;
                OperateMode = directParameterPage1.OperateMode;
            }
            catch (System.Exception e)
            {
                // Only the message is logged and nothing is rethrown, so a failed read started
                // from a state-change event does not reach the port's event raiser.
                Logger.Warning($"Failed to read DirectParameterPage1: {e.Message}");
            }
        }

        private string GetCycleTimeString(double cycleTime)
            => $"{cycleTime} ms";

        /// <summary>
        /// For the Byte unit the stored length is divided by 8 and shown as bytes, e.g. 16 gives "2
        /// Bytes"; any other unit shows the raw number as "Bit(s)".
        /// </summary>
        private string GetProcessDataLengthString(ProcessDataInfo info)
            => info.LengthUnit == LengthUnit.Byte
                ? $"{info.ProcessDataLength / 8} Bytes"
                : $"{info.ProcessDataLength} Bit(s)";
    }
}
