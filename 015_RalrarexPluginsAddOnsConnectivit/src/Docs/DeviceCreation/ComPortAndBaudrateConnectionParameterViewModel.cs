/*
 * Edits the serial port and baud rate of a ComPortAndBaudrateConnectionParameters object for a
 * connection dialog. Either constructor fills the baud list and preselects an index. The one given
 * existing parameters takes its port from them, while the parameterless one creates fresh
 * parameters and scans the machine's serial ports. The port and baud setters write straight into
 * the shared parameters object, which the base class exposes as Parameters. Connect and Cancel
 * close the screen with a true or false dialog result.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    public class ComPortAndBaudrateConnectionParameterViewModel : ConnectionParameterViewModelBase, ICanRefreshParameters
    {
        public DropDownViewModel BitRateViewModel { get; } = new DropDownViewModel();
        private readonly ComPortAndBaudrateConnectionParameters _parameters;

        private string _baudRate;

        private bool _comboBoxBaudVisibility;

        private bool _comboBoxVisibility;

        private string _comPort;

        private IEnumerable<string> _comPorts;

        /// <summary>
        /// Keeps the caller's parameters object, so later edits change it in place; SetParameters
        /// runs before the baud list exists and hides the port list.
        /// </summary>
        public ComPortAndBaudrateConnectionParameterViewModel(ILinkService linkService, ComPortAndBaudrateConnectionParameters parameters, IDeviceFactory deviceFactory, Action<IHavePopup> helpTipAction = null) : base(deviceFactory, linkService, helpTipAction)
        {
            _parameters = parameters;
            SetParameters(parameters);
            InitializeBaudRates();
            // Showing the baud list first resets SelectedBaudrateIndex to 0, and the next line
            // then overrides it with 7, which points at "38400" in SupportedBaudRates.
            ComboBoxBaudVisibility = true;
            SelectedBaudrateIndex = 7;
        }

        public ComPortAndBaudrateConnectionParameterViewModel(ILinkService linkService, IDeviceFactory deviceFactory, Action<IHavePopup> helpTipAction = null) : base(deviceFactory, linkService, helpTipAction)
        {
            _parameters = new ComPortAndBaudrateConnectionParameters();
            // The port scan runs before the baud list is built and also sets ComboBoxVisibility to
            // true, which selects the first port.
            SearchForAvailableParameters();
            InitializeBaudRates();
            ComboBoxBaudVisibility = true;
            SelectedBaudrateIndex = 7;
        }

        public IEnumerable<string> SupportedBaudRates { get; set; }
        public int CurrentBitRate { get; set; }

        public string SelectedComPort
        {
            get => _comPort;
            set
            {
                _parameters.ComPort = value;
                _comPort            = value;
                NotifyOfPropertyChange(nameof(SelectedComPort));
                NotifyOfPropertyChange(nameof(CanConnect));
            }
        }

        public string SelectedBaudRate
        {
            get => _baudRate;
            set
            {
                // Convert.ToInt32 turns null into 0 and throws FormatException for non-numeric
                // text, in which case neither field is updated.
                _parameters.Baudrate = Convert.ToInt32(value);
                _baudRate            = value;
                NotifyOfPropertyChange(nameof(SelectedBaudRate));
            }
        }

        public int SelectedIndex { get; private set; }
        public int SelectedBaudrateIndex { get; private set; }

        public bool ComboBoxVisibility
        {
            get => _comboBoxVisibility;
            set
            {
                _comboBoxVisibility = value;
                if (_comboBoxVisibility)
                {
                    // Showing the port list always resets the selection to the first entry, while
                    // hiding it leaves SelectedIndex as it was; both notifications are raised
                    // either way.
                    SelectedIndex = 0;
                }

                NotifyOfPropertyChange(nameof(SelectedIndex));
                NotifyOfPropertyChange(nameof(ComboBoxVisibility));
            }
        }

        public bool ComboBoxBaudVisibility
        {
            get => _comboBoxBaudVisibility;
            set
            {
                _comboBoxBaudVisibility = value;
                if (_comboBoxBaudVisibility)
                {
                    SelectedBaudrateIndex = 0;
                }

                NotifyOfPropertyChange(nameof(SelectedBaudrateIndex));
                NotifyOfPropertyChange(nameof(ComboBoxBaudVisibility));
            }
        }

        public IEnumerable<string> ComPorts
        {
            get => _comPorts;
            set => Set(ref _comPorts, value);
        }

        /// <summary>
        /// Case-sensitive substring test: "COM3" enables connecting, while null or a name such as
        /// "/dev/ttyS0" does not.
        /// </summary>
        public bool CanConnect => _comPort?.Contains("COM") == true;

        public override IDeviceConnectionParameters Parameters => _parameters;

        public void ReloadParameters()
        {
            SearchForAvailableParameters();
        }

        public Task Connect()
        {
            return TryCloseAsync(true);
        }

        public Task Cancel()
        {
            return TryCloseAsync(false);
        }

        public void SetParameters(IDeviceConnectionParameters parameters)
        {
            // Assigns the backing field directly, so neither _parameters.ComPort nor any change
            // notification is touched; parameter objects of any other type leave the port
            // unchanged.
            ComboBoxVisibility = false;
            switch (parameters)
            {
                case ComPortAndBaudrateConnectionParameters x:
                    _comPort = x.ComPort;
                    break;
            }
        }

        public void RefreshComPort()
        {
            ReloadParameters();
        }

        private void InitializeBaudRates()
        {
            SupportedBaudRates = new List<string>
            {
                "300",
                "600",
                "1200",
                "2400",
                "4800",
                "9600",
                "19200",
                "38400",
                "57600",
                "115200",
                "230400",
                "460800",
                "921600"
            };
        }

        private void SearchForAvailableParameters()
        {
            // Each name from SerialPort.GetPortNames is passed to CheckComPort on the parameters
            // object before the list is published; the published list comes from a second
            // GetPortNames call.
            foreach (string port in IEnumerableExtensions.SaveIterate(SerialPort.GetPortNames()))
            {
                _parameters.CheckComPort(port);
            }
            ComboBoxVisibility = true;
            ComPorts           = SerialPort.GetPortNames().ToList();
        }
    }
}
