/*
 * Lets the user pick a serial port for UsbComPortParameters in a connection dialog, using the same
 * port logic as the baud-rate variant but with no baud selection. When given parameters, it takes
 * their port and hides the port list. Without them, it creates fresh parameters, scans the
 * system's ports and shows the list. The selected port is written straight into the object
 * returned by Parameters, and Connect or Cancel close the screen with a true or false dialog
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    public class ComPortConnectionParameterViewModel : ConnectionParameterViewModelBase
    {
        private readonly UsbComPortParameters _parameters;
        private bool _comboBoxVisibility;
        private string _comPort;

        public ComPortConnectionParameterViewModel(ILinkService linkService, UsbComPortParameters parameters, IDeviceFactory deviceFactory, Action<IHavePopup> helpTipAction = null) : base(deviceFactory, linkService, helpTipAction)
        {
            _parameters = parameters;
            SetParameters(parameters);
        }

        public ComPortConnectionParameterViewModel(ILinkService linkService, IDeviceFactory deviceFactory, Action<IHavePopup> helpTipAction = null) : base(deviceFactory, linkService, helpTipAction)
        {
            _parameters = new UsbComPortParameters();
            SearchForAvailableParameters();
        }

        public string SelectedComPort
        {
            get => _comPort;
            set
            {
                // Writes through to the shared parameters object first, then notifies CanConnect
                // because that value depends on the port.
                _parameters.ComPort = value;
                _comPort            = value;
                NotifyOfPropertyChange(nameof(SelectedComPort));
                NotifyOfPropertyChange(nameof(CanConnect));
            }
        }

        public int SelectedIndex { get; private set; }

        public bool ComboBoxVisibility
        {
            get => _comboBoxVisibility;
            set
            {
                _comboBoxVisibility = value;
                // Showing the list resets the selection to index 0, while hiding it keeps the
                // previous index.
                if (_comboBoxVisibility)
                {
                    SelectedIndex = 0;
                }

                NotifyOfPropertyChange(nameof(SelectedIndex));
                NotifyOfPropertyChange(nameof(ComboBoxVisibility));
            }
        }

        /// <summary>
        /// Set only by the port scan, which runs only from the parameterless constructor; it raises
        /// no change notification.
        /// </summary>
        public IEnumerable<string> ComPorts { get; private set; }

        public bool CanConnect => _comPort?.Contains("COM") == true;

        public override IDeviceConnectionParameters Parameters => _parameters;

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
            ComboBoxVisibility = false;
            switch (parameters)
            {
                case UsbComPortParameters x:
                    // Copies the port without going through SelectedComPort, so no notification is
                    // raised; other parameter types are ignored.
                    _comPort = x.ComPort;
                    break;
            }
        }

        private void SearchForAvailableParameters()
        {
            foreach (string port in IEnumerableExtensions.SaveIterate(SerialPort.GetPortNames()))
            {
                _parameters.CheckComPort(port);
            }
            ComboBoxVisibility = true;
            ComPorts           = SerialPort.GetPortNames().ToList();
        }
    }
}
