using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using LorsavoDevice;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.CleverLevel;
using Ralrarex.Plugins.Sensors.DFON;
using Ralrarex.Plugins.Sensors.Flex.Pressure;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Connection;
using Ralrarex.Plugins.Sensors.PP20x;
using Ralrarex.Plugins.Sensors.PTxx;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.FlexSensors
{
    /// <summary>
    /// The Flex sensor plugins (PTxx, PP20x, DFON, CleverLevel) in the start's container: a sensor with the identity a
    /// plugin's type provider names gets that plugin's device model. A model whose parameters are
    /// long or state parameters cannot be built here (their device states hold WPF colours): for
    /// those the type provider's choice is tested and the rest is followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class FlexSensorPluginTests
    {
        /// <summary>
        /// Registers the plugin's type provider as the plugin's installer does (the installer itself
        /// names WPF-bound documents and cannot load here).
        /// </summary>
        internal class TypeProviderOf<TProvider> : SensorPluginInstaller
        {
            protected override void Load(ContainerBuilder builder) => RegisterDeviceModelTypeProvider<TProvider>(builder);
        }

        /// <summary>
        /// Registers the Flex temperature plugin's direct USB interface as its installer does (the
        /// installer names WPF-bound documents).
        /// </summary>
        private sealed class UsbInterfaceOfFlexTemperature : SensorPluginInstaller
        {
            protected override void Load(ContainerBuilder builder)
            {
                builder.RegisterType<DeviceFactory>().As<IDeviceFactory>().SingleInstance();
                builder.RegisterType<FlexDirectUsbMasterFactory>().As<IConnectedDeviceFactory>().SingleInstance();
            }
        }

        /// <summary>
        /// An IO-Link sensor of the given identity on the master stand-in, described by the test
        /// IODD under that identity.
        /// </summary>
        internal static IIoLinkSensor IoLinkSensor(int vendorId, int deviceId) => new SensorOnStandIn(vendorId, deviceId).Sensor;

        /// <summary>
        /// A Flex sensor of the given device id and product code on the Flex master stand-in
        /// (ModBus), described by the Flex tests' description under that id, its serial number of
        /// the given access.
        /// </summary>
        private static async Task<IFlexSensor> FlexSensor(ushort deviceId, string productCode = "PWBPM1", string serialNumberAccess = "ReadOnly", [CallerFilePath] string source = "")
        {
            var device = new FlexModBusSensor();
            device.SetText(0, productCode, 3);
            device.SetText(3, "SN42", 2);
            device.HoldingRegisters[69] = 100;
            device.HoldingRegisters[70] = 1;
            var master = new FlexMaster(device, new ModBusSensorFactory(new SensorOnStandIn.Names(), new FlexFactorySelector()), new FlexProtocolFactory());
            var fdd = File.ReadAllText(Path.Combine(Path.GetDirectoryName(source)!, "..", "Flex", "TestPbmx.fdd"))
                .Replace("\"DeviceId\": 55659", $"\"DeviceId\": {deviceId}")
                .Replace("\"SerialNumber\", \"Type\": \"String\", \"Access\": \"ReadOnly\"", $"\"SerialNumber\", \"Type\": \"String\", \"Access\": \"{serialNumberAccess}\"");
            var manager = new FlexDeviceManager(new NotificationService(new EventAggregator()));
            Assert.True(await manager.ConnectDevice(master, new[] { new FlexDescription(new FddParser().ParseText(fdd)) }, silent: true));
            return master.Sensor;
        }

        /// <summary>
        /// A model that asks for the Flex factories as the plugins' Flex models do (theirs hold WPF
        /// values), and collects its edits through the Flex value change handler.
        /// </summary>
        public class FlexModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory,
            IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory handlerFactory,
            IFlexFactoryResetStrategyFactory resetStrategyFactory)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            public IFlexFactoryResetStrategyFactory ResetStrategyFactory { get; } = resetStrategyFactory;

            protected override IParameterValueChangeHandler CreateParameterValueChangeHandler(ISensor sensor, IVariableSyncEngine syncEngine) =>
                handlerFactory.Create(sensor as IFlexSensor, syncEngine, new BatchWriteProcessHooks());
        }

        public class FlexModelProvider : IDeviceModelTypeProvider
        {
            public System.Type GetDeviceModelType(ISensor sensor) => sensor is IFlexSensor ? typeof(FlexModel) : null;
        }

        [Fact]
        public async Task A_flex_model_gets_the_flex_factories_from_the_start_containers_model_manager()
        {
            using var container = StartTests.BuildContainer(null, new TypeProviderOf<FlexModelProvider>());
            // A device id no plugin's type provider takes.
            var sensor = await FlexSensor(1234);

            var model = Assert.IsType<FlexModel>(container.Resolve<IDeviceModelManager>().GetDeviceModelFor(sensor));

            Assert.IsAssignableFrom<IDeferredParameterValueChangeHandler>(model.ParameterValueChangeHandler);
            Assert.NotNull(model.ResetStrategyFactory);
        }

        [Fact]
        public void The_cleverlevel_chart_takes_each_buffered_byte_as_a_percentage_of_the_full_byte()
        {
            using var container = StartTests.BuildContainer(null);
            var model = new CleverLevelIolDeviceModel1011(null, container.Resolve<IVariableSyncManager>(),
                container.Resolve<IDeviceCommandFactory>(), container.Resolve<IBuilderContainerFactory>().Create());

            var points = model.BytesToPointYValuesConversionFunc(new byte[] { 0, 128, 255 });

            Assert.Equal(new[] { 0, 50.2, 100 }, points.Select(y => System.Math.Round(y, 1)));
        }

        [Fact]
        public void An_io_link_pp20x_sensor_gets_the_plugins_model_from_the_start_containers_model_manager()
        {
            using var container = StartTests.BuildContainer(null, new TypeProviderOf<PP20xDeviceModelTypeProvider>());
            var sensor = IoLinkSensor(350, 50011);

            var model = container.Resolve<IDeviceModelManager>().GetDeviceModelFor(sensor);

            Assert.IsType<PP20xIolDeviceModel50011>(model);
            Assert.Same(model, container.Resolve<IDeviceModelManager>().GetDeviceModelFor(sensor));
        }

        [Fact]
        public async Task Each_plugins_type_provider_picks_its_model_by_the_sensors_kind_and_ids_and_no_other()
        {
            var ptxx = new PTxxDeviceModelTypeProvider();
            var pp20x = new PP20xDeviceModelTypeProvider();
            var ptxxFlex = await FlexSensor(3875);
            var pp20xFlex = await FlexSensor(7969);
            var ptxxIoLink = IoLinkSensor(350, 1019);
            var dfon = new DFONDeviceModelTypeProvider();
            var dfonFlex = await FlexSensor(3853);

            Assert.Equal(typeof(PTxxFlexDeviceModel0x0F23), ptxx.GetDeviceModelType(ptxxFlex));
            Assert.Equal(typeof(PTxxIolDeviceModel1019), ptxx.GetDeviceModelType(ptxxIoLink));
            Assert.Equal(typeof(PP20xFlexDeviceModel0x1F21), pp20x.GetDeviceModelType(pp20xFlex));
            Assert.Null(pp20x.GetDeviceModelType(ptxxFlex));
            Assert.Null(pp20x.GetDeviceModelType(ptxxIoLink));
            Assert.Null(ptxx.GetDeviceModelType(pp20xFlex));
            Assert.Equal(typeof(DfonFlexDeviceModel), dfon.GetDeviceModelType(dfonFlex));
            Assert.Null(dfon.GetDeviceModelType(ptxxFlex));
            Assert.Null(dfon.GetDeviceModelType(ptxxIoLink));
            var cleverLevel = new CleverLevelDeviceModelTypeProvider();
            var cleverLevelFlex = await FlexSensor(3008);

            Assert.Equal(typeof(CleverLevelFlexDeviceModel0x0BC0), cleverLevel.GetDeviceModelType(cleverLevelFlex));
            Assert.Equal(typeof(CleverLevelIolDeviceModel1011), cleverLevel.GetDeviceModelType(IoLinkSensor(350, 1011)));
            Assert.Null(cleverLevel.GetDeviceModelType(ptxxIoLink));
            Assert.Null(cleverLevel.GetDeviceModelType(IoLinkSensor(351, 1011)));
            Assert.Null(cleverLevel.GetDeviceModelType(dfonFlex));
        }

        /// <summary>
        /// The Flex temperature plugin's USB interface: its device factory's connection becomes, through
        /// the start's connected-device factories, the plugin's Flex master (not connected until the
        /// program connects it; the interface's ConfigBus data link does not run here).
        /// </summary>
        [Fact]
        public void The_flex_temperature_usb_interfaces_connection_becomes_its_flex_master_in_the_start_container()
        {
            using var container = StartTests.BuildContainer(null, new UsbInterfaceOfFlexTemperature());
            var deviceFactory = container.Resolve<IEnumerable<IDeviceFactory>>().OfType<DeviceFactory>().First();

            var connection = deviceFactory.CreateConnection(new UsbComPortParameters { ComPort = "COM7" });
            var master = container.Resolve<IEnumerable<IConnectedDeviceFactory>>().First(factory => factory.CanCreateFor(connection)).Create(connection);

            var flexMaster = Assert.IsType<FlexDirectUsbMaster>(master);
            Assert.False(flexMaster.Connected);
            Assert.Equal("COM7", ((UsbComPortParameters)flexMaster.ConnectionParameters).ComPort);
        }

        /// <summary>
        /// A PBSN sensor answers its own product code, which the ModBus sensor checks by its CRC
        /// against the plugin's device id.
        /// </summary>
        [Fact]
        public async Task A_pbsn_sensor_with_its_own_product_code_connects()
        {
            var sensor = await FlexSensor(63229, "EF6PW3");

            Assert.Equal("EF6PW3", ((FlexDeviceIdentity)sensor.Identity).ProductId);
        }

        /// <summary>
        /// A text the sensor lets write is held in Windows-1252, whose code page the start's set-up
        /// provides.
        /// </summary>
        [Fact]
        public async Task After_the_starts_set_up_a_flex_sensor_with_a_writable_text_variable_connects()
        {
            using var container = StartTests.BuildContainer(null);

            var sensor = await FlexSensor(55659, serialNumberAccess: "ReadWrite");

            Assert.True(sensor.GetVariable<ISensorVariable>("SerialNumber").IsWritable);
        }

        /// <summary>
        /// The Flex pressure plugin (034) picks PBMX and PBSN by the ModBus sensor's device id (its
        /// PFMH and CPX sensors come on FlexCom and CPX, which do not run here), none for another id
        /// or kind.
        /// </summary>
        [Fact]
        public async Task The_flex_pressure_type_provider_picks_its_model_by_the_modbus_sensors_device_id()
        {
            var pressure = new FlexDeviceModelTypeProvider();

            Assert.Equal(typeof(PbmxDeviceModel), pressure.GetDeviceModelType(await FlexSensor(55659)));
            Assert.Equal(typeof(PbsnDeviceModel), pressure.GetDeviceModelType(await FlexSensor(63229)));
            Assert.Null(pressure.GetDeviceModelType(await FlexSensor(3875)));
            Assert.Null(pressure.GetDeviceModelType(IoLinkSensor(350, 1019)));
        }
    }
}
