/*
 * Wraps an IO-Link master, forwarding its properties, Connect, Disconnect and state events, and
 * adds user notifications. It listens to the master's state: entering Online subscribes to the
 * sensor events of every port, and entering Offline unsubscribes. A move from Online to Error
 * raises an error notification. A sensor disconnect raises a warning unless it happens inside
 * Disconnect, where a flag silences it. After Disconnect the state listener is detached until the
 * next Connect.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices
{
    public class IoLinkMasterNotificationDecorator : IIoLinkMaster, IConnectable
    {
        private readonly IIoLinkMaster _ioLinkMaster;
        private readonly INotificationService _notificationService;

        public IoLinkMasterNotificationDecorator(IIoLinkMaster ioLinkMaster, INotificationService notificationService)
        {
            _ioLinkMaster = ioLinkMaster;
            _notificationService = notificationService;
            
            // Subscribed at construction, so state changes seen before the first Connect through
            // this wrapper are also handled.
            _ioLinkMaster.StateChanged += IoLinkMaster_StateChanged;
        }

        public IIdentity Identity => _ioLinkMaster.Identity;

        public IEnumerable<IDevice> SubDevices => _ioLinkMaster.SubDevices;

        public IMasterInfo MasterInfo => _ioLinkMaster.MasterInfo;
        public IEnumerable<Interfaces.IApiExtension> Extensions => _ioLinkMaster.Extensions;

        public IDeviceConnectionParameters ConnectionParameters => _ioLinkMaster.ConnectionParameters;

        public IEnumerable<IIoLinkPort> Ports => _ioLinkMaster.Ports;

        public string PluginName => _ioLinkMaster.PluginName;

        public IoLinkMasterState State => _ioLinkMaster.State;

        /// <summary>
        /// The explicit IConnectable members forward to the master's own IConnectable
        /// implementation, which reports DeviceState instead of IoLinkMasterState.
        /// </summary>
        DeviceState IConnectable.State => ((IConnectable)_ioLinkMaster).State;

        public bool Connected => _ioLinkMaster.Connected;

        public async Task Connect()
        {
            // Re-attach the state handler in case an earlier Disconnect removed it; removing first
            // keeps it subscribed only once.
            _ioLinkMaster.StateChanged -= IoLinkMaster_StateChanged;
            _ioLinkMaster.StateChanged += IoLinkMaster_StateChanged;
            await _ioLinkMaster.Connect();
        }

        public async Task Disconnect()
        {
            // Set before awaiting the master's Disconnect, so sensor-disconnected events raised
            // while the ports go down produce no warning. It is cleared again afterwards.
            _suppressNotificationOnIntendedDisconnect = true;
            await _ioLinkMaster.Disconnect();
            // After an intended disconnect, later state changes no longer start or stop port
            // observation or raise error notifications until the next Connect.
            _ioLinkMaster.StateChanged -= IoLinkMaster_StateChanged;
            _suppressNotificationOnIntendedDisconnect = false;
        }

        private void StartObservePorts()
        {
            // Uses whatever Ports returns at the moment of the state change. StopObservePorts
            // likewise unsubscribes from the ports returned at its own call.
            foreach (var port in _ioLinkMaster.Ports)
            {
                port.SensorConnected += Port_SensorConnected;
                port.SensorDisconnected += Port_SensorDisconnected;
            }
        }

        private void StopObservePorts()
        {
            foreach (var port in _ioLinkMaster.Ports)
            {
                port.SensorConnected -= Port_SensorConnected;
                port.SensorDisconnected -= Port_SensorDisconnected;
            }
        }

        private void IoLinkMaster_StateChanged(object sender, IoLinkMasterStateChangedEventArgs e)
        {
            // Events whose sender is not an IIoLinkMaster are ignored completely, including the
            // start and stop of port observation.
            var master = sender as IIoLinkMaster;
            if (master != null)
            {
                if (e.NewState == IoLinkMasterState.Online) StartObservePorts();
                if (e.NewState == IoLinkMasterState.Offline) StopObservePorts();

                // Only the Online-to-Error transition notifies. Reaching Error from any other
                // state, for example Offline, stays silent.
                if (e.OldState == IoLinkMasterState.Online && e.NewState == IoLinkMasterState.Error)
                {
                    _notificationService.NotifyError($"Device error",
                        $"Device {master.Identity.Name} disconnected due to an error.",
                        new DisplayOptions(DisplayDuration.For5Seconds));
                }
            }
        }
        private bool _suppressNotificationOnIntendedDisconnect = false;
        private void Port_SensorDisconnected(object sender, IoLinkPortSensorChangedEventArgs e)
        {
            if (_suppressNotificationOnIntendedDisconnect == false)
            {
                _notificationService.NotifyWarning($"Sensor disconnected",
                    $"Sensor {e.Identity.Name} disconnected",
                    new DisplayOptions(DisplayDuration.For5Seconds));
            }
        }

        /// <summary>
        /// A sensor connecting raises no notification.
        /// </summary>
        private void Port_SensorConnected(object sender, IoLinkPortSensorChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handlers are added to and removed from the inner master directly; the decorator keeps no
        /// handler list of its own.
        /// </summary>
        public event EventHandler<IoLinkMasterStateChangedEventArgs> StateChanged
        {
            add => _ioLinkMaster.StateChanged += value;
            remove => _ioLinkMaster.StateChanged -= value;
        }

        event EventHandler<DeviceStateChangedEventArgs> IConnectable.StateChanged
        {
            add => ((IConnectable)_ioLinkMaster).StateChanged += value;
            remove => ((IConnectable)_ioLinkMaster).StateChanged -= value;
        }
    }
}
