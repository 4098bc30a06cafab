/*
 * Edits the IP address, subnet mask and gateway of a Profinet device and assigns them over DCP,
 * then reconnects to the device at the new address. When the given parameters already carry
 * Profinet details, they fill the fields at once. Otherwise a DCP search runs on all capture
 * devices on the UI thread. The result whose address equals the current one supplies the mask,
 * gateway, capture device and MAC address. AssignIpSettings validates the fields and sends them in
 * a background task. It shows the result, and on success disconnects the device and opens a new
 * connection to the entered address.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Protocols.Dcp;

using Caliburn.Micro;

using SharpPcap;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    using Ralrarex.Common.Logging;
    using System;
    using System.Threading.Tasks;
    using Visuals.Dialogs;
    using Ralrarex.Common.Devices.Profinet;

    public class ProfinetConnectionParameterViewModel : Screen
    {
        private static readonly ILogger Logger = Logger<ProfinetConnectionParameterViewModel>.Create();

        private readonly IDcpHandler _dcpHandler;
        private readonly IDevice _device;
        private readonly IDeviceFactory _deviceFactory;
        private readonly IDeviceManager _deviceManager;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// The capture device and MAC address come from the Profinet parameters or from discovery,
        /// and they address the device when settings are sent.
        /// </summary>
        private ICaptureDevice _captureDevice;

        private string _gatewayAddress = string.Empty;

        private string _ipAddress = string.Empty;

        private string _macAddress;

        private bool _showIpSettingIndicator;

        private string _subnetMask = string.Empty;
        private bool _textBlockVisibility;

        private bool _ipSettingsAvailable;

        private bool _discoverSettingsActive;

        public ProfinetConnectionParameterViewModel(IDevice device,
                                                    IpAddressConnectionParameters connectionParameters,
                                                    IDeviceManager deviceManager,
                                                    IWindowManager windowManager,
                                                    IDcpHandler dcpHandler)
        {
            _device = device;
            TextBlockVisibility = true;
            ShowIpSettingIndicator = false;
            _dcpHandler = dcpHandler;
            _windowManager = windowManager;
            _deviceManager = deviceManager;

            // The address is set before discovery starts because DetermineIpSettings looks for a
            // search result with exactly this address.
            IpAddress = connectionParameters.IpAddress;
            _deviceFactory = connectionParameters.DeviceFactory;

            if (connectionParameters is ProfinetDeviceConnectionParameters profinetConnectionParameters)
            {
                IpAddress = profinetConnectionParameters.IpAddress;
                SubnetMask = profinetConnectionParameters.SubnetMask;
                GatewayAddress = profinetConnectionParameters.Gateway;
                _macAddress = profinetConnectionParameters.MacAddress;
                _captureDevice = profinetConnectionParameters.CaptureDevice;
                _deviceFactory = profinetConnectionParameters.DeviceFactory;

                IpSettingsAvailable = true;
            }
            else
            {
                // The indicator stays on during discovery until a matching device is found.
                ShowIpSettingIndicator = true;
                DiscoverSettingsActive = true;

                // Execute.OnUIThreadAsync schedules the search without being awaited here, so the
                // constructor returns before discovery finishes.
                Execute.OnUIThreadAsync(DetermineIpSettings);
            }
        }

        public string IpMask => @"([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}";

        public string IpAddress
        {
            get => _ipAddress;
            set
            {
                Set(ref _ipAddress, value);
                // Each of the three address setters raises CanConnect so the view re-evaluates it.
                NotifyOfPropertyChange(nameof(CanConnect));
            }
        }

        public string SubnetMask
        {
            get => _subnetMask;
            set
            {
                Set(ref _subnetMask, value);
                NotifyOfPropertyChange(nameof(CanConnect));
            }
        }

        public string GatewayAddress
        {
            get => _gatewayAddress;
            set
            {
                Set(ref _gatewayAddress, value);
                NotifyOfPropertyChange(nameof(CanConnect));
            }
        }

        public int SelectedIndex { get; private set; }

        public bool TextBlockVisibility
        {
            get => _textBlockVisibility;
            set
            {
                _textBlockVisibility = value;
                NotifyOfPropertyChange(nameof(TextBlockVisibility));
            }
        }

        public bool ShowIpSettingIndicator
        {
            get => _showIpSettingIndicator;

            set
            {
                _showIpSettingIndicator = value;
                NotifyOfPropertyChange(nameof(ShowIpSettingIndicator));
            }
        }

        /// <summary>
        /// True once the address contains a dot, e.g. "" gives false and "10.0" gives true; no full
        /// format check is made.
        /// </summary>
        public bool CanConnect => _ipAddress.Contains(".");

        public bool IpSettingsAvailable
        {
            get => _ipSettingsAvailable;
            set => Set(ref _ipSettingsAvailable, value);
        }

        public bool DiscoverSettingsActive
        {
            get => _discoverSettingsActive;
            set => Set(ref _discoverSettingsActive, value);
        }

        public async Task AssignIpSettings()
        {
            // Invalid input ends here after a dialog names the field, and nothing is sent.
            var valid = ValidateIpAndSubnetAddress();

            if (!valid)
            {
                return;
            }

            ShowIpSettingIndicator = true;

            // Sending runs on a thread-pool thread, so the UI stays responsive while the indicator
            // is shown.
            var result = await Task.Run(TryUpdateIpAndSubnetAddress);

            ShowIpSettingIndicator = false;

            await ShowIpConfigurationResultDialog(result);

            if (result)
            {
                // The old connection is dropped before a new one is opened to the address just
                // assigned.
                await _deviceManager.Disconnect(_device);

                await CreateConnection(_deviceFactory, IpAddress);
            }
        }

        private bool ValidateIpAndSubnetAddress()
        {
            var valid = true;
            var caption = "Please check the configuration data";
            var message = "The {0} is not valid.";

            var fieldname = string.Empty;

            if (string.IsNullOrEmpty(IpAddress) || IpAddress.Equals("0.0.0.0"))
            {
                valid = false;
                fieldname = "IP address";
            }
            else if (string.IsNullOrEmpty(SubnetMask) || SubnetMask.Equals("0.0.0.0"))
            {
                valid = false;
                fieldname = "Subnet mask";
            }
            else if (string.IsNullOrEmpty(GatewayAddress))
            {
                valid = false;
                fieldname = "Gateway address";
            }

            if (!valid)
            {
                _windowManager.ShowDialogAsync(new DialogViewModel(string.Format(caption, fieldname),
                    string.Format(message, fieldname), default, default));
            }

            return valid;
        }

        private Task<bool?> ShowIpConfigurationResultDialog(bool result)
        {
            string message;
            string caption;
            if (result)
            {
                caption = "IP settings successfully assigned";
                message = "The IP settings were successfully assigned to the device.";
            }
            else
            {
                caption = "IP settings could not be assigned";
                message = "The IP settings could not be assigned to the device.";
            }

            return _windowManager.ShowDialogAsync(new DialogViewModel(caption, message, default, default));
        }

        private bool TryUpdateIpAndSubnetAddress()
        {
            // Returns the DCP handler's success flag, which decides the result dialog and whether
            // a reconnect follows.
            return _dcpHandler.SetIpAddress(_captureDevice, _macAddress, IpAddress, SubnetMask, GatewayAddress);
        }

        private async Task<bool> CreateConnection(IDeviceFactory deviceFactory, string ipAddress)
        {
            var connectionCreated = false;

            try
            {
                // The new connection uses plain IP parameters that hold only the address.
                IpAddressConnectionParameters parameters = new IpAddressConnectionParameters { IpAddress = ipAddress };

                var connection = deviceFactory.CreateConnection(parameters);

                connectionCreated = await _deviceManager.ConnectDevice(connection, deviceFactory);
            }
            catch (Exception e)
            {
                // Any exception while creating or connecting is logged, and the method then
                // returns false.
                Logger.Error(e, "Exception in CreateConnection");
            }

            return connectionCreated;
        }

        private async Task DetermineIpSettings()
        {
            var results = _dcpHandler.Search(_dcpHandler.CaptureDevices);
            await results;

            // The first result whose address text equals the current address wins; if none
            // matches, the fields and the indicator and discovery flags stay as they were.
            foreach (var result in results.Result)
            {
                var ipAddress = result.IpAddress.ToString();

                if (!_ipAddress.Equals(ipAddress))
                {
                    continue;
                }

                IpAddress = ipAddress;
                SubnetMask = result.SubnetMask.ToString();
                GatewayAddress = result.Gateway.ToString();
                _captureDevice = result.CaptureDevice;
                _macAddress = result.MacAddress;

                // Marks the settings as available and ends discovery, which hides the indicator.
                IpSettingsAvailable = true;
                ShowIpSettingIndicator = false;
                DiscoverSettingsActive = false;

                return;
            }
        }
    }
}
