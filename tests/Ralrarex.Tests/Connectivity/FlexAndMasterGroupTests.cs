using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using JsonIoLinkMaster.StandIn;
using LorsavoDevice;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Plugins.AddOns.Connectivity.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.RawDataAccessors;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Master.FirmwareUpdate;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.IoLink;
using Ralrarex.Tests.Ui;
using Ralrarex.Visuals.UserControls.ViewModels;
using Xunit;
using UsbMaster = Ralrarex.Plugins.IoLinkMasters.Lorsavo;

namespace Ralrarex.Tests.Connectivity
{
    /// <summary>
    /// The add-on's Flex and master groups on the start's services and the device stand-ins: Flex
    /// add-devices and the Flex raw data access on the ModBus sensor stand-in, the master's port
    /// configuration on the JSON master stand-in, the firmware update group on the USB master
    /// stand-in. The groups' dialogs and the raw data document's panels are WPF objects.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class FlexAndMasterGroupTests : IDisposable
    {
        private readonly IContainer _container = StartTests.BuildContainer();
        private readonly FlexModBusSensor _flexSensor = new();

        public FlexAndMasterGroupTests()
        {
            _flexSensor.SetText(0, "PWBPM1", 3);
            _flexSensor.SetText(3, "SN42", 2);
            _flexSensor.HoldingRegisters[69] = 100;
            _flexSensor.HoldingRegisters[70] = 1;
        }

        public void Dispose() => _container.Dispose();

        private FlexMaster FlexMaster() => new(_flexSensor,
            _container.Resolve<IEnumerable<IFlexSensorFactory>>().OfType<ModBusSensorFactory>().Single(), _container.Resolve<IFlexProtocolFactory>());

        [Fact]
        public async Task Flex_add_devices_offers_the_connection_lists_types_connects_the_chosen_one_and_keeps_the_choice()
        {
            var master = FlexMaster();
            var group = new AddDevicesViewModel(_container.Resolve<IFlexDeviceManager>(), _container.Resolve<IItemSelectorNavigator>(),
                _container.Resolve<IFlexDescriptionManager>(), _container.Resolve<IConfigurationService>());
            group.UpdateCurrentItem(new Selected(master));
            await ((IActivate)group).ActivateAsync();

            Assert.Equal("Pressure transmitter", Assert.Single(group.FlexDevices).DeviceType);
            await group.AddFlexDevice();

            Assert.Equal(("PBMx test", "Connected", false), (master.Sensor?.Name, group.ConnectText, group.DeviceSelectionEnabled));
            await ((IDeactivate)group).DeactivateAsync(false);
            Assert.Equal(55659, _container.Resolve<IConfigurationService>().GetConfig<LastConnectedFlexDeviceConfiguration>().DeviceId);
        }

        /// <summary>
        /// A stored wiring option the device type no longer offers leaves none selected, and leaving
        /// the group then stores nothing.
        /// </summary>
        [Fact]
        public async Task Flex_add_devices_restoring_a_wiring_option_no_longer_offered_is_left_without_error()
        {
            var configuration = _container.Resolve<IConfigurationService>();
            var group = new AddDevicesViewModel(_container.Resolve<IFlexDeviceManager>(), _container.Resolve<IItemSelectorNavigator>(),
                _container.Resolve<IFlexDescriptionManager>(), configuration);
            group.UpdateCurrentItem(new Selected(FlexMaster()));
            await ((IActivate)group).ActivateAsync();
            var offered = Assert.Single(group.FlexDevices).FlexConnections.Select(c => c.Value).ToList();
            await ((IDeactivate)group).DeactivateAsync(false);
            var notOffered = Enum.GetValues<Ralrarex.Common.Flex.DeviceDescription.ConnectionType>().First(t => !offered.Contains(t));
            configuration.SetConfig(new LastConnectedFlexDeviceConfiguration { DeviceId = 55659, ConnectionType = notOffered });

            await ((IActivate)group).ActivateAsync();
            await ((IDeactivate)group).DeactivateAsync(false);

            Assert.Null(group.SelectedFlexDevice.SelectedConnectionType);
            Assert.Equal(notOffered, configuration.GetConfig<LastConnectedFlexDeviceConfiguration>().ConnectionType);
        }

        /// <summary>
        /// The raw data document's accessor for a ModBus sensor: a register read (low byte first, as
        /// the document shows it), and bytes entered in that order written back.
        /// </summary>
        [Fact]
        public async Task Flex_raw_data_reads_and_writes_a_register_of_a_ModBus_sensor()
        {
            var master = FlexMaster();
            var description = _container.Resolve<IFlexDescriptionManager>().GetDeviceDescription(55659);
            Assert.True(await _container.Resolve<IFlexDeviceManager>().ConnectDevice(master, new[] { description }, true));
            var accessor = new ModBusParameterAccessor(((ModBusSensor)master.Sensor).ApplicationLayer);

            Assert.Equal(new byte[] { 100, 0 }, await accessor.ReadParameter(69, 0));
            await accessor.WriteParameter(69, 0, accessor.OrderBytesForWrite(new byte[] { 0x2C, 0x01 }, DataFormatType.Hex));

            Assert.Equal(300, _flexSensor.HoldingRegisters[69]);
            Assert.Equal(new byte[] { 0x2C, 0x01 }, await accessor.ReadParameter(69, 0));
        }

        /// <summary>
        /// The raw data document's accessor for a ConfigBus sensor writes a slot's bytes, shown in
        /// the slot's order, back in that order in every format.
        /// </summary>
        [Theory]
        [InlineData(DataFormatType.Integer)]
        [InlineData(DataFormatType.UInteger)]
        [InlineData(DataFormatType.Float)]
        public void Flex_raw_data_writes_a_ConfigBus_slot_in_the_order_it_shows_it(DataFormatType format)
        {
            var accessor = new ConfigBusParameterAccessor(null, null);
            var slot = new byte[] { 0x12, 0x34, 0x56, 0x78 };

            Assert.Equal(slot, accessor.OrderBytesForWrite(accessor.OrderBytesForDisplay(slot, format), format));
        }

        /// <summary>
        /// A master whose user is not authenticated refuses the change, which the group reports;
        /// once the master's authentication holds the user, every port changes.
        /// </summary>
        [Fact]
        public async Task Port_configuration_sets_every_port_of_the_master_once_its_user_is_authenticated()
        {
            var users = new JsonIoLinkMasterTests.Credentials();
            using var container = StartTests.BuildContainer(null, users);
            using var standIn = new JsonIoLinkMasterStandIn(AuthenticationSchemes.Digest, "admin", "secret") { VendorId = 362 };
            var belden = container.Resolve<IDeviceFactory[]>().Single(f => f.Description.DisplayName == "Belden LionX IO-Link Master");
            await container.Resolve<IDeviceSearchHandler>().ConnectDevice(belden, new IpAddressAndPortConnectionParameters { IpAddress = "127.0.0.1", Port = standIn.Port });
            var master = (IIoLinkMaster)container.Resolve<IDeviceManager>().Workstation.SubDevices.Single();
            var history = container.Resolve<INotificationHistory>();
            var group = new PortConfigurationViewModel(container.Resolve<INotificationService>());
            group.UpdateCurrentItem(new Selected(master));

            await group.SetAllPorts();
            Assert.Contains(history.Items, n => n.Text == "Unauthorized access");
            Assert.All(standIn.Ports.Values, p => Assert.Equal("DEACTIVATED", p.Mode));

            users.Set("admin", "secret");
            master.Extensions.OfType<IAuthenticationBehavior>().Single().SetUserAuthentication(master.MasterInfo.Name, master.MasterInfo.SerialNumber);
            await group.SetAllPorts();

            Assert.NotEmpty(group.PortConfigurationItems);
            Assert.All(group.PortConfigurationItems, i => Assert.Equal(PortModeConfiguration.IoLinkAutostart, i.ValuePortMode));
            Assert.All(group.PortConfigurationItems, i => Assert.Equal("IOLINK_AUTOSTART", standIn.Ports[i.PortNr].Mode));
            await container.Resolve<IDeviceManager>().Disconnect(master);
        }

        /// <summary>
        /// The firmware update group asks the start's update manager, which asks the USB master
        /// plugin's checker: a newer file in the plugin's firmware folder is offered. The update
        /// itself asks the user first, in a WPF dialog.
        /// </summary>
        [Fact]
        public async Task Firmware_update_group_offers_the_newer_firmware_the_masters_plugin_finds()
        {
            var smi = new SmiMaster(littleEndian: true) { FirmwareVersion = "01.02.03", PortCount = 1, UniqueId = new uint[] { 1, 255, 0xABCDEF } };
            using var port = new PseudoTerminal(smi);
            var manager = _container.Resolve<IDeviceManager>();
            var factory = _container.Resolve<IEnumerable<IDeviceFactory>>().OfType<UsbMaster.DeviceFactory>().Single();
            Assert.True(await manager.ConnectDevice(factory.CreateConnection(new UsbComPortParameters { ComPort = port.Name }), factory));
            var master = manager.Workstation.SubDevices.Single();
            var folder = _container.Resolve<IEnumerable<IFirmwareUpdateChecker>>().OfType<UsbMaster.FirmwareUpdateChecker>().Single().FirmwareSearchPath;
            var file = Path.Combine(folder, "USB-C_01.03.00.dfu");
            File.WriteAllText(file, "DfuSe");
            try
            {
                var group = new FirmwareUpdateViewModel(null, _container.Resolve<IItemSelectorNavigator>(), _container.Resolve<IFirmwareUpdateManager>());
                group.UpdateCurrentItem(new Selected(master));

                Assert.Equal((true, true, "Update to 01.03.00"), (group.CanUpdateFirmware, group.CanAutoUpdateFirmware, group.AutomaticUpdateText));
                Assert.Contains("01.02.03", group.FirmwareVersion);
            }
            finally
            {
                File.Delete(file);
                await manager.Disconnect((IConnectable)master);
            }
        }
    }
}
