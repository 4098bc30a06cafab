using System;
using System.Threading.Tasks;
using Autofac;
using LorsavoDevice;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Plugins.Sensors.EAMxxx;
using Ralrarex.Plugins.Sensors.GCAxx;
using Ralrarex.Plugins.Sensors.GIMxxx;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Ralrarex.Tests.SensorPlugins;
using Xunit;

namespace Ralrarex.Tests.CanOpen
{
    /// <summary>
    /// The CANopen sensor plugins (parts 032, 036, 037) in the start's container: a node of the
    /// plugin's vendor and product on the bus, connected by the program's CANopen device manager,
    /// gets the plugin's model type. The plugins' installers name their documents (a WPF value) and
    /// their models attach long parameters (a WPF colour in their device states): the type
    /// providers and the GIMxxx discriminator are registered as the installers register them, and
    /// the tests stop at the model type the manager picks.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class CanOpenSensorPluginTests
    {
        private const byte NodeId = 9;

        [Theory]
        [InlineData("TestNode.eds", 95, 112, typeof(EAMxxxDeviceModel0070))]
        [InlineData("TestNode.eds", 95, 1313, typeof(GCAxxDeviceModel1Dim0521))]
        [InlineData("Inclinometer.eds", 236, 64, typeof(GIM500DeviceModel2Dim0040))]
        public async Task A_node_gets_the_model_of_the_plugin_that_names_its_product(string eds, uint vendorId, uint productCode, Type model)
        {
            await using var bus = await CanOpenNodeBus.Start(new PluginInstaller[] { new FlexSensorPluginTests.TypeProviderOf<EaMxxxDeviceModelTypeProvider>(),
                new FlexSensorPluginTests.TypeProviderOf<GCAxxDeviceModelTypeProvider>(), new GimParts() }, Node(eds, vendorId, productCode));
            var device = await bus.Manager.ConnectDevice(NodeId, bus.Channel);

            IoLinkSensorPluginTests.AssertModel(bus.Container, device, model);
        }

        /// <summary>
        /// A node from the EDS that answers with the vendor and product given (1018h).
        /// </summary>
        private static CanOpenNode Node(string eds, uint vendorId, uint productCode)
        {
            var node = CanOpenNodeBus.Node(eds, NodeId);
            node[0x1018, 1] = BitConverter.GetBytes(vendorId);
            node[0x1018, 2] = BitConverter.GetBytes(productCode);
            return node;
        }

        private sealed class GimParts : FlexSensorPluginTests.TypeProviderOf<GiMxxxDeviceModelTypeProvider>
        {
            protected override void Load(ContainerBuilder builder)
            {
                base.Load(builder);
                builder.RegisterType<GIMxxxDeviceDiscriminator>().As<ICanOpenDeviceDiscriminator>().SingleInstance();
            }
        }
    }
}
