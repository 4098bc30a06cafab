/*
 * Shows one IO-Link port in the selector tree, switching between a port view and a
 * connected-sensor view. Port state changes and name-service renames drive HandlePortState and the
 * text updates, and whether a sensor is present selects the text, icon and ItemModel. While a
 * sensor is the ItemModel, its HasIodd changes publish a refresh request for the current item. The
 * identity of the last connected sensor is kept so a disconnected port can still name it.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;


namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    /// <summary>
    /// ViewModel of IO-Link port for device selection tree.
    ///     Expected default structure is: M-0001
    ///                                       -P1
    ///                                       -P2
    /// </summary>
    internal class IoLinkPortViewModel : ItemSelectorIconStringViewModel, IDisposable
    {
        private static readonly ILogger Logger = Common.Logging.Logger<IoLinkPortViewModel>.Create();

        private readonly ICoreServices _coreServices;
        private readonly IIoLinkPort _port;

        /// <summary>
        /// Set on every connect and never cleared, so it survives disconnects and names the
        /// previous sensor in the disconnected label.
        /// </summary>
        private IIdentity _lastConnectedSensor;

        public IoLinkPortViewModel(IIoLinkPort port, ICoreServices coreServices)
            : base(port, "Port ...", coreServices?.ResourceManager)
        {
            _port = port;
            _coreServices = coreServices;

            _port.StateChanged += Port_StateChanged;
            _coreServices.NameService.RenameEvent += NameService_RenameEvent;


            // Called at construction so the initial text, icon and ItemModel reflect whether a
            // sensor is already attached.
            HandlePortState();
        }

        public override CollapsedStateSaveBehaviour SaveBehaviour => CollapsedStateSaveBehaviour.SaveOnCollapseToUpdate;

        public override CollapsedStateBehaviour CollapsedBehaviour => CollapsedStateBehaviour.DoNotAutoExpand;

        /// <summary>
        /// Detaches the port and rename handlers; call it before discarding the item, as the master
        /// view model does when rebuilding ports.
        /// </summary>
        public void Dispose()
        {
            _port.StateChanged -= Port_StateChanged;
            _coreServices.NameService.RenameEvent -= NameService_RenameEvent;
        }

        private void NameService_RenameEvent(object sender, RenameEventArgs e)
        {
            UpdateTextForConnectedState();
        }


        private void Port_StateChanged(object sender, IoLinkPortStateChangedEventArgs e)
        {
            Logger.LogMethodEnter();
            HandlePortState();
            Logger.LogMethodLeave();
        }

        private void HandlePortState()
        {
            if (_port.Sensor == null)
            {
                HandleSensorDisconnected();
            }
            else
            {
                HandleSensorConnected();
            }
        }

        /// <summary>
        /// Text is set before the sensor identity is stored, and the item model switches to the
        /// sensor, which also subscribes to its property changes.
        /// </summary>
        private void HandleSensorConnected()
        {
            UpdateTextForConnectedState();
            StoreCurrentConnectedSensor();
            SetItemModelToCurrentSensor();
            SetDeviceDisplayIcons("Icon_Sensor", "Icon_SensorActive");
        }

        private void HandleSensorDisconnected()
        {
            UpdateTextForDisconnectedState();
            SetItemModelToPort();
            SetDeviceDisplayIcons("Icon_Usb", "Icon_UsbActive");
        }

        private void UpdateTextForDisconnectedState()
        {
            // PortNumber is formatted with two digits, so port 3 shows as "Port 03", or "Port 03
            // [name]" when a sensor was attached before, with the name resolved through the name
            // service.
            Text = _lastConnectedSensor == null
                ? $"Port {_port.PortNumber:D2}"
                : $"Port {_port.PortNumber:D2} [{_coreServices.NameService.GetName(_lastConnectedSensor.UniqueId, _lastConnectedSensor.Name)}]";
        }

        private void UpdateTextForConnectedState()
        {
            // The null check makes a rename while disconnected do nothing here, so the bracketed
            // last-sensor name is only refreshed on the next state change.
            if (_port.Sensor != null)
            {
                Text = _coreServices.NameService.GetName(_port.Sensor.Identity.UniqueId, _port.Sensor.Identity.Name);
                ToolTipText = ItemSelectorUtils.CreateTooltip(_port.Sensor.Identity);
            }
        }

        /// <summary>
        ///     Used when the port is inactive and shows the port configurator as <see cref="ItemModel" />.
        /// </summary>
        private void SetItemModelToPort()
        {
            // Unsubscribes from the previous sensor before ItemModel is replaced by the port, so a
            // detached sensor no longer triggers refresh requests.
            if (ItemModel is IIoLinkSensor && ItemModel is INotifyPropertyChanged sensor)
            {
                sensor.PropertyChanged -= Sensor_PropertyChanged;
            }

            ItemModel = _port;
        }

        /// <summary>
        ///     Used when the port is active meaning the sensor is connected and shows the props configurator as <see cref="ItemModel" />.
        /// </summary>
        private void SetItemModelToCurrentSensor()
        {
            ItemModel = _port.Sensor;
            if (ItemModel is IIoLinkSensor && ItemModel is INotifyPropertyChanged sensor)
            {
                sensor.PropertyChanged += Sensor_PropertyChanged;
            }
        }

        private void Sensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only HasIodd changes trigger a refresh; the request carries this item and the
                // ConnectivityModule type.
                case nameof(IIoLinkSensor.HasIodd):
                    _coreServices.EventAggregator.PublishOnUIThreadAsync(new RequestCurrentItemRefreshEvent(this, typeof(ConnectivityModule)));
                    break;
            }
        }

        private void StoreCurrentConnectedSensor()
        {
            _lastConnectedSensor = _port.Sensor.Identity;
        }

        private void SetDeviceDisplayIcons(string imageSource, string imageSourceActive)
        {
            ImageSource = _coreServices.ResourceManager.GetResource<IIconSource>("ConnectivityPlugin", imageSource).GetImageSource();
            ImageSourceActive = _coreServices.ResourceManager.GetResource<IIconSource>("ConnectivityPlugin", imageSourceActive).GetImageSource();
        }
    }
}
