using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Lorsavo.Smi.SmiClientLibrary.Application;
using LorsavoDevice;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;
using UsbMaster = Ralrarex.Plugins.IoLinkMasters.Lorsavo;

namespace Ralrarex.Tests.Lorsavo
{
    /// <summary>
    /// The USB-C IO-Link master plugin (part 019) as the start's container joins it, on the SMI
    /// master stand-in (in host byte order, as the plugin speaks) behind a pseudo-terminal that the
    /// plugin opens as its COM port. The plugin configures no port: the tests set the port up through
    /// part 005's client, as the master's own tool would.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class UsbMasterPluginTests : IDisposable
    {
        // Direct parameter page 1: cycle time 2 ms, revision 1.1, 2 bytes in and out, vendor 888, device 70001.
        private static readonly byte[] DirectParameterPage = { 0, 0x14, 0, 1, 0x11, 0x81, 0x81, 0x03, 0x78, 0x01, 0x11, 0x71, 0, 0, 0, 0 };

        private readonly SmiMaster _master = new(littleEndian: true) { FirmwareVersion = "01.02.03", PortCount = 1, UniqueId = new uint[] { 1, 255, 0xABCDEF } };
        private readonly PseudoTerminal _port;
        private readonly IContainer _container = StartTests.BuildContainer();
        private IDeviceConnection _connection;

        public UsbMasterPluginTests()
        {
            _port = new PseudoTerminal(_master);
        }

        public void Dispose()
        {
            _connection?.DisconnectAsync().Wait();
            _container.Dispose();
            _port.Dispose();
        }

        [Fact]
        public async Task Factory_connects_the_master_on_its_port_with_its_info_and_firmware_version()
        {
            var (api, _) = await Connect();

            Assert.Equal(("USB-C IO-Link Master", "01.02.03", "00000001000000FF00ABCDEF"), (api.MasterInfo.Name, api.MasterInfo.Version, api.MasterInfo.SerialNumber));
            Assert.Equal(ConnectionType.Usb, api.ConnectionInfo.ConnectionType);
            Assert.True(_master.Active);
        }

        [Fact]
        public async Task Port_operates_in_IO_Link_mode_with_the_devices_identity_and_has_no_device_while_its_power_is_off()
        {
            SetUpPort(SmiPowerOnOff.PortPowerMode.SwitchOff);
            var (api, port) = await Connect();
            port.WriteParameter(0, 0, DirectParameterPage);
            api.CyclicTask();
            Assert.Equal(OperationalState.NoDevice, port.OperationalState);

            await _connection.DisconnectAsync();
            SetUpPort(SmiPowerOnOff.PortPowerMode.SwitchOn);
            (api, port) = await Connect();
            api.CyclicTask();

            Assert.Equal((OperationalState.Operate, Mode.Iolink, UsbMaster.ProcessDataMode.Polling), (port.OperationalState, port.Mode, port.SelectedPortConfiguration));
            Assert.Equal((888, 70001, 2), (port.DeviceInfo.VendorId, port.DeviceInfo.DeviceId, port.DeviceInfo.PdiByteCount));
        }

        [Fact]
        public async Task Written_parameter_is_read_back_and_an_index_never_written_answers_its_IO_Link_error()
        {
            var (_, port) = await ConnectOperatingPort();

            port.WriteParameter(0x18, 1, new byte[] { 0x41, 0x42 });

            Assert.Equal(new byte[] { 0x41, 0x42 }, port.ReadParameter(0x18, 1, 2));
            Assert.Equal(0x8011, Assert.Throws<IoLinkException>(() => port.ReadParameter(0x19, 0, 1)).ErrorCode);
        }

        [Fact]
        public async Task Process_data_out_is_written_and_process_data_in_is_polled_or_streamed_as_the_port_is_configured()
        {
            var (api, port) = await ConnectOperatingPort();
            var changed = new BlockingCollection<ProcessDataChangedEventArgs>();
            port.ProcessDataChanged += (_, e) => changed.Add(e);

            _master.SetPdIn(1, new byte[] { 7, 8 });
            port.SetProcessDataOut(new byte[] { 1, 2 });
            api.CyclicTask();
            Assert.Equal(new byte[] { 7, 8 }, port.GetProcessDataIn().Data);
            Assert.True(port.GetProcessDataIn().IsValid);
            Assert.Equal(new byte[] { 1, 2 }, port.GetProcessDataOut().Data);
            Assert.Equal(new byte[] { 7, 8 }, changed.Take().ProcessData.Data);

            port.SelectedPortConfiguration = UsbMaster.ProcessDataMode.Streaming;
            _master.SetPdIn(1, new byte[] { 5, 6 });

            Assert.True(changed.TryTake(out var streamed, TimeSpan.FromSeconds(10)));
            Assert.Equal(new byte[] { 5, 6 }, streamed.ProcessData.Data);
        }

        [Fact]
        public async Task Event_of_the_device_is_reported_and_acknowledged()
        {
            var (_, port) = await ConnectOperatingPort();
            var reported = new TaskCompletionSource<Event>(TaskCreationOptions.RunContinuationsAsynchronously);
            port.EventsOccured += (_, e) => reported.TrySetResult(e.Event);

            // Appears, warning, device, application.
            _master.RaiseEvent(1, 0xE4, 0x8CA0);

            var reportedEvent = await reported.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal((EventMode.Appears, EventType.Warning, EventInstance.Application, 0x8CA0),
                (reportedEvent.Mode, reportedEvent.Type, reportedEvent.Instance, reportedEvent.Code));
            Assert.True(SpinWait.SpinUntil(() => _master.Acknowledged.Contains(((byte)1, (ushort)0xA000)), 10000));
        }

        /// <summary>
        /// Connects through the container's factory for the plugin, on the stand-in's port.
        /// </summary>
        private async Task<(IIoLinkMasterApi, UsbMaster.PortApi)> Connect()
        {
            var factory = _container.Resolve<IEnumerable<IDeviceFactory>>().OfType<UsbMaster.DeviceFactory>().Single();
            _connection = factory.CreateConnection(new UsbComPortParameters { ComPort = _port.Name });
            var api = (IIoLinkMasterApi)await _connection.ConnectAsync();
            return (api, (UsbMaster.PortApi)api.PortApis.Single());
        }

        private async Task<(IIoLinkMasterApi, UsbMaster.PortApi)> ConnectOperatingPort()
        {
            SetUpPort(SmiPowerOnOff.PortPowerMode.SwitchOn);
            var (api, port) = await Connect();
            port.WriteParameter(0, 0, DirectParameterPage);
            api.CyclicTask();
            return (api, port);
        }

        /// <summary>
        /// Sets port 1 to IO-Link autostart with the given power, through part 005's client on the port.
        /// </summary>
        private void SetUpPort(SmiPowerOnOff.PortPowerMode power)
        {
            var smi = Smi.Create(_port.Name, true);
            smi.SMI_PortConfiguration(0, SmiPortConfiguration.PortModes.IolAutostart, SmiPortConfiguration.IoBehavior.NotSupported,
                SmiPortConfiguration.ValidationBackup.NoDeviceCheck, 2000, 888, 70001);
            smi.SMI_PortPowerOffOn(0, power, SmiPowerOnOff.MinimumPowerOffTime);
            smi.Disconnect();
            smi.Dispose();
        }
    }
}
