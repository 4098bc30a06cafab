/*
 * Shows the identity, port and parameter texts of the selected IO-Link sensor, and lets the user
 * rename it and change its port configuration. UpdateCurrentItem fills the identity fields and
 * detaches the handlers of the previous sensor's variables. If the sensor has no ISDU support, the
 * texts become "N/A". Otherwise they start as "---" and are filled either from subscribed
 * predefined variables or by reading the port on a worker thread. Name changes go through the name
 * service, whose rename event feeds back into InitializeSensorName. A port configuration choice is
 * written to the port API, persisted in PortsConfiguration and pushed to every
 * IRequirePortsConfiguration.
 */
using System.Collections.Generic;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.IoLink.Configuration;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceSummary;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using MoreLinq;
using System;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public class SensorInfoViewModel : GroupContentViewModelBase
    {
        /// <summary>
        /// Shown when a value cannot exist: the sensor lacks ISDU support or does not provide the
        /// predefined variable.
        /// </summary>
        private const string NotAvailable = "N/A";
        /// <summary>
        /// Placeholder while a value is pending, or when a variable is not in sync with the device
        /// or its value is null.
        /// </summary>
        private const string NotLoaded = "---";
        /// <summary>
        /// Key looked up in the name service's device names, and also the name passed to Rename
        /// when the application tag button is checked.
        /// </summary>
        private const string ApplicationSpecificTagName = "@$_APPLICATION_SPECIFIC_TAG";
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Each of these receives the updated ports configuration whenever the user picks a new
        /// port mode.
        /// </summary>
        private readonly IEnumerable<IRequirePortsConfiguration> _requirePortsConfigurations;
        private readonly INameService _nameService;

        /// <summary>
        /// The four variables are held so that the same handlers attached in
        /// UpdateAllVariablesAndAttachEvents can be detached on a sensor change or in Dispose.
        /// </summary>
        private ISensorVariable<string>? _applicationSpecificTagVariable;
        private ISensorVariable<string>? _firmwareRevisionVariable;
        private ISensorVariable<string>? _hardwareRevisionVariable;
        /// <summary>
        /// InitializeSensorName writes this field directly, bypassing the setter, so recomputing
        /// the state does not trigger another rename.
        /// </summary>
        private bool _isApplicationTagButtonChecked;
        /// <summary>
        /// Non-null only when the current port API implements IHavePortConfiguration; while null,
        /// HasPortConfiguration is false and combo box changes are ignored.
        /// </summary>
        private IHavePortConfiguration? _portWithConfiguration;
        private ISensorVariable<string>? _productTextVariable;

        public SensorInfoViewModel(
            INameService nameService,
            IConfigurationService configurationService,
            IEnumerable<IRequirePortsConfiguration> requirePortsConfigurations)
        {
            _nameService = nameService;
            _configurationService = configurationService;
            _requirePortsConfigurations = requirePortsConfigurations;

            // Dispose removes this handler; otherwise the name service would keep a reference to
            // this view model.
            _nameService.RenameEvent += NameService_RenameEvent;

            // A confirmed edit goes to SaveSensorName, which renames the current sensor.
            DeviceNameVm = new EditBoxViewModel
            {
                InputConfirmationCallback = SaveSensorName,
                InputValidator = new StringNotEmptyInputValidator()
            };
        }

        public ComboBoxViewModel? PortConfigurationVm { get; private set; }

        public bool HasPortConfiguration => _portWithConfiguration != null;

        public string? PortId { get; private set; }

        public string? PortMode { get; private set; }

        public string? Serial { get; private set; }

        public string? VendorId { get; private set; }

        public string? DeviceId { get; private set; }

        public string? ProductId { get; private set; }

        public string? ProductText { get; private set; }

        public string? HardwareRevision { get; private set; }

        public string? FirmwareRevision { get; private set; }

        public string? ApplicationSpecificTag { get; private set; }

        public bool IsApplicationTagButtonVisible { get; private set; }

        public bool IsApplicationTagButtonChecked
        {
            get => _isApplicationTagButtonChecked;
            set
            {
                // The rename runs only on a real change, so setting the same value again does
                // nothing. Because InitializeSensorName recomputes the checked state from the
                // resulting name, the flag can fall back to false if the name service does not end
                // up on the tag entry.
                if (_isApplicationTagButtonChecked != value)
                {
                    _isApplicationTagButtonChecked = value;

                    // Set name immediately
                    _nameService.Rename(Sensor!, _isApplicationTagButtonChecked ? ApplicationSpecificTagName : Sensor!.Identity.Name);
                    
                    // Fetch updated name
                    InitializeSensorName();
                }
            }
        }

        public override string DisplayName => "Device Info";

        public EditBoxViewModel DeviceNameVm { get; }

        /// <summary>
        /// Null when no item is selected or the item is not an IIoLinkSensor; the checkbox setter
        /// and InitializeSensorName dereference it with "!" and so assume a sensor is shown.
        /// </summary>
        private IIoLinkSensor? Sensor => CurrentItem?.ItemModel as IIoLinkSensor;

        /// <summary>
        /// Every subscription made by this view model is removed here: the combo box handler, the
        /// four variable handlers and the rename handler, before the base is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (PortConfigurationVm != null)
            {
                PortConfigurationVm.PropertyChanged -= PortConfigurationVm_PropertyChanged;
            }

            DetachSensorVariableEvents();
            DeviceNameVm?.Dispose();

            _nameService.RenameEvent -= NameService_RenameEvent;

            base.Dispose();
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group is offered only inside the sensor connection topology document, whatever
            // item is selected.
            return doc is SensorConnectionTopologyDocViewModel;
        }

        /// <summary>
        /// After the base stores the item, the name, identity and port fields are filled, old
        /// variable handlers are detached, and the parameter texts are chosen by ISDU support and
        /// IoddExt. Refresh then notifies the view.
        /// </summary>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (Sensor != null)
            {
                InitializeSensorName();

                // Only an IoLinkSensorIdentity supplies these four values; for any other identity,
                // Serial, VendorId, DeviceId and ProductId keep what they held before.
                if (Sensor.Identity is IoLinkSensorIdentity identity)
                {
                    Serial = identity.SerialNumber;
                    VendorId = identity.VendorId.ToString();
                    DeviceId = identity.DeviceId.ToString();
                    ProductId = identity.ProductId;
                }

                PortId = Sensor.Port.PortName;
                PortMode = EnumUtils.GetDescription(Sensor.Port.Mode);

                // Detaching happens before both branches so variables of a previously shown sensor
                // can no longer overwrite the texts of this one.
                DetachSensorVariableEvents();

                if (!CheckIsduSupport(Sensor))
                {
                    // Without ISDU the texts stay "N/A"; the port configuration box follows the
                    // current sensor's port.
                    InitializePortConfiguration(Sensor);
                    this.Refresh();
                    return;
                }

                // These placeholders stay visible until a variable reports a synced value or a
                // background read completes.
                ProductText = NotLoaded;
                HardwareRevision = NotLoaded;
                FirmwareRevision = NotLoaded;
                ApplicationSpecificTag = NotLoaded;

                UpdateAllVariablesAndAttachEvents(Sensor);

                // Without IoddExt, the texts come from direct parameter reads; with it, they come
                // from the variables subscribed just above.
                if (Sensor.IoddExt == null)
                {
                    UpdateParametersFromDevice(Sensor);
                }
                else
                {
                    UpdateParametersFromVariables(Sensor);
                }

                InitializePortConfiguration(Sensor);
            }

            // The auto-properties set above raise no change notification of their own, so Refresh
            // is what brings them to the view.
            this.Refresh();
        }

        /// <summary>
        /// Rename events for other devices are filtered out by comparing the event Id with the
        /// shown sensor's UniqueId.
        /// </summary>
        private void NameService_RenameEvent(object? sender, RenameEventArgs e)
        {
            if (Sensor == null || e.Id != Sensor.Identity.UniqueId)
            {
                return;
            }

            InitializeSensorName();
        }

        /// <summary>
        /// If the name service returns no device names, an empty dictionary is used, so the tag
        /// button is hidden and unchecked. The edit box gets the identity name as its default and
        /// the current name as its text. It becomes read-only (Never) while the tag name is active.
        /// </summary>
        private void InitializeSensorName()
        {
            var deviceNames = _nameService.GetDeviceNames(Sensor!) ?? new System.Collections.Specialized.StringDictionary();

            var sensorName = _nameService.GetName(Sensor!);
            IsApplicationTagButtonVisible = deviceNames.ContainsKey(ApplicationSpecificTagName);
            // The tag entry is only compared when the key exists, because the visibility check
            // comes first in the condition. Example: the names contain the tag with value "X" and
            // GetName returns "X", so the button is checked.
            _isApplicationTagButtonChecked = IsApplicationTagButtonVisible == true && sensorName == deviceNames[ApplicationSpecificTagName];

            DeviceNameVm.DefaultText = Sensor!.Identity.Name;
            // Updating the text must not fire the confirmation callback (SetText never does), or it
            // would save the name back.
            DeviceNameVm.SetText(sensorName);
            DeviceNameVm.EditingMode = _isApplicationTagButtonChecked ? EditBoxViewModel.EditingModes.Never : EditBoxViewModel.EditingModes.Toggle;
            NotifyOfPropertyChange(nameof(IsApplicationTagButtonVisible));
            NotifyOfPropertyChange(nameof(IsApplicationTagButtonChecked));
        }

        /// <summary>
        /// Each of the four predefined variables is subscribed only if the sensor provides it; a
        /// missing one stays null and later shows as "N/A".
        /// </summary>
        private void UpdateAllVariablesAndAttachEvents(IIoLinkSensor sensor)
        {
            _productTextVariable = sensor.GetPredefinedVariable<string>(PredefinedDeviceParameters.ProductText);

            if (_productTextVariable != null)
            {
                _productTextVariable.StateChanged += ProductTextVariable_StateChanged;
            }

            _firmwareRevisionVariable = sensor.GetPredefinedVariable<string>(PredefinedDeviceParameters.FirmwareRevision);

            if (_firmwareRevisionVariable != null)
            {
                _firmwareRevisionVariable.StateChanged += FirmwareRevisionVariable_StateChanged;
            }

            _hardwareRevisionVariable = sensor.GetPredefinedVariable<string>(PredefinedDeviceParameters.HardwareRevision);

            if (_hardwareRevisionVariable != null)
            {
                _hardwareRevisionVariable.StateChanged += HardwareRevisionVariable_StateChanged;
            }

            _applicationSpecificTagVariable = sensor.GetPredefinedVariable<string>(PredefinedDeviceParameters.ApplicationSpecificTag);

            if (_applicationSpecificTagVariable != null)
            {
                _applicationSpecificTagVariable.StateChanged += ApplicationSpecificTagVariable_StateChanged;
            }
        }

        /// <summary>
        /// Each text goes through GetValueFromVariable, so a variable that is absent, unsynced or
        /// holds null shows "N/A", "---" and "---" respectively.
        /// </summary>
        private void UpdateParametersFromVariables(IIoLinkSensor sensor)
        {
            ProductText = GetValueFromVariable(_productTextVariable);
            FirmwareRevision = GetValueFromVariable(_firmwareRevisionVariable);
            HardwareRevision = GetValueFromVariable(_hardwareRevisionVariable);
            ApplicationSpecificTag = GetValueFromVariable(_applicationSpecificTagVariable);
        }

        private void UpdateParametersFromDevice(IIoLinkSensor sensor)
        {
            // The port API is captured before the task starts, so all four reads target the port
            // of the sensor passed in, even if Sensor changes meanwhile.
            var portApi = sensor.Port.PortApi;

            // Reads run on a worker thread and do not block the UI; each value is reported as soon
            // as it arrives, in this order. Results that arrive after the sensor has changed are
            // dropped.
            Task.Run(() =>
            {
                var productText = portApi.ReadPredefinedParameter(PredefinedDeviceParameters.ProductText);
                // A reference comparison against the live Sensor property, repeated after each
                // read. Note that the notifications that follow are raised from the worker thread.
                if (Sensor != sensor) return;
                ProductText = productText;
                NotifyOfPropertyChange(() => ProductText);

                var firmwareRevision = portApi.ReadPredefinedParameter(PredefinedDeviceParameters.FirmwareRevision);
                if (Sensor != sensor) return;
                FirmwareRevision = firmwareRevision;
                NotifyOfPropertyChange(() => FirmwareRevision);

                var hardwareRevision = portApi.ReadPredefinedParameter(PredefinedDeviceParameters.HardwareRevision);
                if (Sensor != sensor) return;
                HardwareRevision = hardwareRevision;
                NotifyOfPropertyChange(() => HardwareRevision);

                var applicationSpecificTag = portApi.ReadPredefinedParameter(PredefinedDeviceParameters.ApplicationSpecificTag);
                if (Sensor != sensor) return;
                ApplicationSpecificTag = applicationSpecificTag;
                NotifyOfPropertyChange(() => ApplicationSpecificTag);
            });
        }

        /// <summary>
        /// Only handler detachment happens here; the variable fields keep their references until
        /// the next UpdateAllVariablesAndAttachEvents replaces them.
        /// </summary>
        private void DetachSensorVariableEvents()
        {
            if (_productTextVariable != null)
            {
                _productTextVariable.StateChanged -= ProductTextVariable_StateChanged;
            }

            if (_hardwareRevisionVariable != null)
            {
                _hardwareRevisionVariable.StateChanged -= HardwareRevisionVariable_StateChanged;
            }

            if (_firmwareRevisionVariable != null)
            {
                _firmwareRevisionVariable.StateChanged -= FirmwareRevisionVariable_StateChanged;
            }

            if (_applicationSpecificTagVariable != null)
            {
                _applicationSpecificTagVariable.StateChanged -= ApplicationSpecificTagVariable_StateChanged;
            }
        }

        /// <summary>
        /// Returning false also sets all four texts to "N/A" as a side effect, which the caller
        /// relies on when it refreshes and returns early.
        /// </summary>
        private bool CheckIsduSupport(IIoLinkSensor sensor)
        {
            if (sensor.DeviceInfo.IsduSupport)
            {
                return true;
            }

            ProductText = NotAvailable;
            HardwareRevision = NotAvailable;
            FirmwareRevision = NotAvailable;
            ApplicationSpecificTag = NotAvailable;

            return false;
        }

        /// <summary>
        /// Builds one combo entry per value of the enum type behind SelectedPortConfiguration,
        /// labelled by its description, and preselects the entry equal to the current value. If no
        /// value matches, nothing is preselected. If the port API has no configuration, it returns
        /// before building anything.
        /// </summary>
        private void InitializePortConfiguration(IIoLinkSensor sensor)
        {
            _portWithConfiguration = sensor.Port.PortApi as IHavePortConfiguration;

            if (_portWithConfiguration == null)
            {
                return;
            }

            var stateItems = new List<IStateItem>();
            StateItem? selectedStateItem = null;

            // GetType on the boxed current value yields its concrete enum type, so any enum a port
            // API uses can be listed.
            foreach (var value in Enum.GetValues(_portWithConfiguration.SelectedPortConfiguration.GetType()))
            {
                var item = new StateItem((Enum)value, EnumUtils.GetDescription((Enum)value));
                stateItems.Add(item);

                if (value.Equals(_portWithConfiguration.SelectedPortConfiguration))
                {
                    selectedStateItem = item;
                }
            }

            // The old combo box is unhooked before it is replaced, so only the current one writes
            // back to the port.
            if (PortConfigurationVm != null)
            {
                PortConfigurationVm.PropertyChanged -= PortConfigurationVm_PropertyChanged;
            }

            PortConfigurationVm = new ComboBoxViewModel(stateItems, selectedStateItem);
            PortConfigurationVm.PropertyChanged += PortConfigurationVm_PropertyChanged;
        }

        /// <summary>
        /// Only SelectedItem changes matter; the chosen Flag is applied to the port first and then
        /// persisted by UpdatePortConfiguration.
        /// </summary>
        private void PortConfigurationVm_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_portWithConfiguration == null)
            {
                return;
            }

            if (e.PropertyName == nameof(PortConfigurationVm.SelectedItem))
            {
                _portWithConfiguration.SelectedPortConfiguration = PortConfigurationVm!.SelectedItem.Flag;
                UpdatePortConfiguration();
            }
        }

        /// <summary>
        /// The ports configuration is keyed by the port API's full type name and stores the mode as
        /// its enum name. Example: a port API of type "A.B" set to enum value "C" stores
        /// Modes["A.B"] = "C". The config is then saved and the same object is handed to each
        /// consumer.
        /// </summary>
        private void UpdatePortConfiguration()
        {
            var fullTypeName = _portWithConfiguration?.GetType().FullName;

            if (fullTypeName == null)
            {
                return;
            }

            var config = _configurationService.GetConfig<PortsConfiguration>();

            config.Modes[fullTypeName] = _portWithConfiguration!.SelectedPortConfiguration.ToString();

            _configurationService.SetConfig<PortsConfiguration>(config);

            _requirePortsConfigurations.ForEach(r => r.SetPortsConfiguration(config));
        }

        /// <summary>
        /// The name goes to the name service as given. For null or empty input, the edit box text
        /// is also set to that value before Refresh.
        /// </summary>
        private void SaveSensorName(string? sensorName)
        {
            if (Sensor != null)
            {
                _nameService.Rename(Sensor, sensorName);

                if (string.IsNullOrEmpty(sensorName))
                {
                    DeviceNameVm.SetText(sensorName);
                }
            }

            Refresh();
        }

        /// <summary>
        /// The value is read from the variable that raised the event, not from the stored field; a
        /// sender of another type is ignored. The three handlers below work the same way for their
        /// own property.
        /// </summary>
        private void ApplicationSpecificTagVariable_StateChanged(object? sender, VariableStateChangedEventArgs e)
        {
            if (!(sender is ISensorVariable<string> stringSensorVariable))
            {
                return;
            }

            ApplicationSpecificTag = GetValueFromVariable(stringSensorVariable);
            NotifyOfPropertyChange(() => ApplicationSpecificTag);
        }

        private void HardwareRevisionVariable_StateChanged(object? sender, VariableStateChangedEventArgs e)
        {
            if (!(sender is ISensorVariable<string> stringSensorVariable))
            {
                return;
            }

            HardwareRevision = GetValueFromVariable(stringSensorVariable);
            NotifyOfPropertyChange(() => HardwareRevision);
        }

        private void FirmwareRevisionVariable_StateChanged(object? sender, VariableStateChangedEventArgs e)
        {
            if (!(sender is ISensorVariable<string> stringSensorVariable))
            {
                return;
            }

            FirmwareRevision = GetValueFromVariable(stringSensorVariable);
            NotifyOfPropertyChange(() => FirmwareRevision);
        }

        private void ProductTextVariable_StateChanged(object? sender, VariableStateChangedEventArgs e)
        {
            if (!(sender is ISensorVariable<string> stringSensorVariable))
            {
                return;
            }

            ProductText = GetValueFromVariable(stringSensorVariable);
            NotifyOfPropertyChange(() => ProductText);
        }

        /// <summary>
        /// Absent variable gives "N/A", a variable not in SyncWithDevice state gives "---", and a
        /// synced one gives its value, or "---" if that is null.
        /// </summary>
        private static string? GetValueFromVariable(ISensorVariable<string>? stringSensorVariable)
        {
            if (stringSensorVariable == null)
            {
                return NotAvailable;
            }

            if (stringSensorVariable.State.Type != VariableState.SyncWithDevice)
            {
                return NotLoaded;
            }

            return stringSensorVariable.Value ?? NotLoaded;
        }
    }
}
