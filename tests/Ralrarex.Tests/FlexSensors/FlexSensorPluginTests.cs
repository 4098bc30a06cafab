using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using LorsavoDevice;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.Flex.Protocol;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.CleverLevel;
using Ralrarex.Plugins.Sensors.DFON;
using Ralrarex.Plugins.Sensors.Flex.Pressure;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX;
using Ralrarex.Plugins.Sensors.PP20x;
using Ralrarex.Plugins.Sensors.PTxx;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.SensorPlugins;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.FlexSensors
{
    /// <summary>
    /// The Flex sensor plugins (PTxx, PP20x, DFON, CleverLevel, Flex pressure) in the start's container: a sensor with the identity a
    /// plugin's type provider names gets that plugin's device model. A model whose parameters are
    /// long or state parameters cannot be built here (their device states hold WPF colours): for
    /// those the model manager's choice is tested and the rest is followed through the code.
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
            var master = new FlexMaster(device, new ModBusSensorFactory(new NameService(new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null)), new FlexFactorySelector()), new FlexProtocolFactory());
            var fdd = File.ReadAllText(Path.Combine(Path.GetDirectoryName(source)!, "..", "Flex", "TestPbmx.fdd"))
                .Replace("\"DeviceId\": 55659", $"\"DeviceId\": {deviceId}")
                .Replace("\"SerialNumber\", \"Type\": \"String\", \"Access\": \"ReadOnly\"", $"\"SerialNumber\", \"Type\": \"String\", \"Access\": \"{serialNumberAccess}\"");
            var manager = new FlexDeviceManager(new NotificationService(new EventAggregator()));
            Assert.True(await manager.ConnectDevice(master, new[] { new FlexDescription(new FddParser().ParseText(fdd)) }, silent: true));
            return master.Sensor;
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
        public void An_io_link_pp20x_sensor_has_the_plugins_model_in_the_start_containers_model_manager()
        {
            using var container = StartTests.BuildContainer(null, new TypeProviderOf<PP20xDeviceModelTypeProvider>());

            // Its models attach the display control value, a state parameter: the choice is tested.
            IoLinkSensorPluginTests.AssertModel(container, IoLinkSensor(350, 50011), typeof(PP20xIolDeviceModel50011));
        }

        /// <summary>
        /// The Flex plugins' type providers in the start's container, one Flex sensor (ModBus) of each
        /// plugin (the Flex pressure plugin's PFMH and CPX sensors come on FlexCom and CPX, which do
        /// not run here).
        /// </summary>
        [Theory]
        [InlineData(3875, typeof(PTxxFlexDeviceModel0x0F23))]
        [InlineData(3853, typeof(DfonFlexDeviceModel))]
        [InlineData(3008, typeof(CleverLevelFlexDeviceModel0x0BC0))]
        [InlineData(55659, typeof(PbmxDeviceModel))]
        public async Task A_flex_sensor_has_the_model_of_the_plugin_that_names_its_device_id_and_no_other(int deviceId, System.Type model)
        {
            using var container = StartTests.BuildContainer(null, new TypeProviderOf<PTxxDeviceModelTypeProvider>(), new TypeProviderOf<PP20xDeviceModelTypeProvider>(),
                new TypeProviderOf<DFONDeviceModelTypeProvider>(), new TypeProviderOf<CleverLevelDeviceModelTypeProvider>(), new TypeProviderOf<FlexDeviceModelTypeProvider>());

            IoLinkSensorPluginTests.AssertModel(container, await FlexSensor((ushort)deviceId), model);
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
    }
}
