using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Lorsavo.Smi.SmiClientLibrary.Application;
using LorsavoDevice;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Xunit;
using UsbMaster = Ralrarex.Plugins.IoLinkMasters.Lorsavo;

namespace Ralrarex.Tests.Lorsavo
{
    /// <summary>
    /// The USB-C IO-Link master plugin (part 019) as the start's container joins it, on the SMI
    /// master stand-in (in host byte order, as the plugin speaks) behind a pseudo-terminal that the
    /// plugin opens as its COM port. The plugin configures no port: the tests set the port up through
    /// part 005's client, as the master's own tool would. The firmware update runs the update tool
    /// stand-in (stubs/dfu), which sees the master in DFU mode in a folder of its own. Its first
    /// steps, the user's confirmation (a WPF dialog) and the master's disconnect, do not run here:
    /// the tests start it from the step after them.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class UsbMasterPluginTests : IDisposable
    {
        // Direct parameter page 1: cycle time 2 ms, revision 1.1, 2 bytes in and out, vendor 888, device 70001.
        private static readonly byte[] DirectParameterPage = { 0, 0x14, 0, 1, 0x11, 0x81, 0x81, 0x03, 0x78, 0x01, 0x11, 0x71, 0, 0, 0, 0 };

        private readonly SmiMaster _master = new(littleEndian: true) { FirmwareVersion = "01.02.03", PortCount = 1, UniqueId = new uint[] { 1, 255, 0xABCDEF } };
        private readonly PseudoTerminal _port;
        private readonly IContainer _container = StartTests.BuildContainer();
        private readonly string _dfuDevices = Directory.CreateTempSubdirectory("dfu-devices").FullName;
        private IDeviceConnection _connection;

        public UsbMasterPluginTests()
        {
            _port = new PseudoTerminal(_master);
            Environment.SetEnvironmentVariable(SmiMaster.DfuDevicesVariable, _dfuDevices);
        }

        public void Dispose()
        {
            _connection?.DisconnectAsync().Wait();
            _container.Dispose();
            _port.Dispose();
            Environment.SetEnvironmentVariable(SmiMaster.DfuDevicesVariable, null);
            Directory.Delete(_dfuDevices, true);
            File.Delete(_dfuDevices + ".dfu");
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

            Assert.Equal((OperationalState.Operate, Mode.IoLink, UsbMaster.ProcessDataMode.Polling), (port.OperationalState, port.Mode, port.SelectedPortConfiguration));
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
        public async Task Process_data_out_changed_in_the_callers_buffer_is_written_again()
        {
            var (api, port) = await ConnectOperatingPort();
            var data = new byte[] { 1, 2 };

            port.SetProcessDataOut(data);
            data[0] = 3;
            port.SetProcessDataOut(data);
            api.CyclicTask();

            Assert.Equal(new byte[] { 3, 2 }, port.GetProcessDataOut().Data);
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

        [Theory]
        [InlineData("USB-C_01.01.07.dfu", "USB-C_01.03.00.dfu")]
        [InlineData("USB-C_01.03.00.dfu", "USB-C copy_01.03.00.dfu")]
        public async Task Update_check_finds_a_newer_firmware_file_in_the_plugins_firmware_folder(params string[] names)
        {
            var master = await ConnectThroughDeviceManager();
            var checker = _container.Resolve<IEnumerable<IFirmwareUpdateChecker>>().OfType<UsbMaster.FirmwareUpdateChecker>().Single();
            var files = names.Select(name => Path.Combine(checker.FirmwareSearchPath, name)).ToList();
            files.ForEach(file => File.WriteAllText(file, "DfuSe"));
            try
            {
                var info = await checker.IsUpdateAvailable(master);

                // Of two files of one version, either is the update.
                Assert.Equal((true, "01.02.03", "01.03.00"), (info.UpdateAvailable, info.CurrentVersion, info.UpdateVersion));
                Assert.Contains(info.File, files.Where(file => file.EndsWith("01.03.00.dfu")));
            }
            finally
            {
                files.ForEach(File.Delete);
            }
        }

        [Fact]
        public async Task Update_switches_the_master_to_DFU_mode_and_flashes_the_file_with_the_update_tool()
        {
            var (update, progress) = PrepareUpdate();
            var file = FirmwareFile("DfuSe image");

            var failure = await Record.ExceptionAsync(() => update.Run(file, new UsbComPortParameters { ComPort = _port.Name }));

            // (The tool's output lines reach the progress only as far as they are read before the
            // handler stops reading at the tool's exit.)
            Assert.Equal(("Updating device...", "Restarting device..."), (progress.First(), progress.Last()));
            Assert.Empty(Directory.GetFiles(_dfuDevices));
            // The restart wait lists the COM ports through Windows' plug-and-play (WMI): off Windows
            // it never sees the port come back, and the update ends as failed.
            Assert.IsType<InvalidOperationException>(failure);
        }

        [Fact]
        public async Task Update_the_tool_refuses_is_reported_as_failed_and_kept_for_another_try()
        {
            var (update, progress) = PrepareUpdate();
            var file = FirmwareFile("no image");
            var history = _container.Resolve<INotificationHistory>();

            await Assert.ThrowsAsync<InvalidOperationException>(() => update.Run(file, new UsbComPortParameters { ComPort = _port.Name }));

            Assert.Equal("Updating device...", progress.First());
            Assert.DoesNotContain("Restarting device...", progress);
            Assert.Single(Directory.GetFiles(_dfuDevices));
            Assert.Contains(history.Items, n => n.Text == "Firmware update failed");
            var unfinished = _container.Resolve<IConfigurationService>().GetConfig<UsbMaster.PreviousFirmwareUpdateInfo>();
            Assert.Equal((true, file, _port.Name), (unfinished.WasNotFinished, unfinished.FirmwareFile, unfinished.ConnectionParameters.ComPort));
        }

        /// <summary>
        /// The handler offers a failed update again (a WPF dialog, which does not run here) when it
        /// hears the event that the master's discovery and a failed connect publish.
        /// </summary>
        [Fact]
        public async Task Update_handler_hears_of_a_failed_update_from_the_start_on()
        {
            // The start makes its start-time components and starts each; the update manager has nothing to start.
            await _container.Resolve<IEnumerable<IStartableComponent>>().OfType<FirmwareUpdateManager>().Single().Start();

            Assert.True(_container.Resolve<IEventAggregator>().HandlerExistsFor(typeof(CheckForFailedFirmwareUpdateDeviceEvent)));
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

        /// <summary>
        /// Connects the master through the container's device manager, as the program does.
        /// </summary>
        private async Task<IIoLinkMaster> ConnectThroughDeviceManager()
        {
            var manager = _container.Resolve<IDeviceManager>();
            var factory = _container.Resolve<IEnumerable<IDeviceFactory>>().OfType<UsbMaster.DeviceFactory>().Single();
            Assert.True(await manager.ConnectDevice(factory.CreateConnection(new UsbComPortParameters { ComPort = _port.Name }), factory));
            return (IIoLinkMaster)manager.Workstation.SubDevices.Single();
        }

        /// <summary>
        /// The plugin's update handler as the container builds it, with a window manager that
        /// collects the progress texts the update dialog shows.
        /// </summary>
        private (ConfirmedUpdate, List<string>) PrepareUpdate()
        {
            var windowManager = new ProgressWindowManager();
            var update = _container.BeginLifetimeScope(builder =>
            {
                builder.RegisterInstance(windowManager).As<IWindowManager>();
                builder.RegisterType<ConfirmedUpdate>();
            }).Resolve<ConfirmedUpdate>();
            return (update, windowManager.Progress);
        }

        private string FirmwareFile(string content)
        {
            File.WriteAllText(_dfuDevices + ".dfu", content);
            return _dfuDevices + ".dfu";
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

        /// <summary>
        /// The plugin's handler, run from the step after the user's confirmation and the master's
        /// disconnect.
        /// </summary>
        private sealed class ConfirmedUpdate : UsbMaster.FirmwareUpdateHandler
        {
            public ConfirmedUpdate(IEventAggregator eventAggregator, IConfigurationService configurationService,
                INotificationService notificationService, IDeviceManager deviceManager, IEnumerable<IDeviceFactory> deviceFactories,
                IWindowManager windowManager, IItemSelectorNavigator navigator)
                : base(eventAggregator, configurationService, notificationService, deviceManager, deviceFactories, windowManager, navigator)
            {
            }

            public Task Run(string file, IDeviceConnectionParameters parameters) => PrepareAndStartUpdate(file, parameters);
        }

        private sealed class ProgressWindowManager : IWindowManager
        {
            public List<string> Progress { get; } = new();

            public Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
            {
                if (rootModel is TaskDialogViewModel dialog)
                {
                    dialog.PropertyChanged += (_, e) =>
                    {
                        if (e.PropertyName == nameof(TaskDialogViewModel.ProgressText))
                        {
                            lock (Progress) Progress.Add(dialog.ProgressText);
                        }
                    };
                }

                return Task.FromResult<bool?>(true);
            }

            public Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null) => Task.CompletedTask;
        }
    }
}
