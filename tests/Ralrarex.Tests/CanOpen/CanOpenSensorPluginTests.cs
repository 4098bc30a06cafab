using System;
using System.Threading.Tasks;
using Autofac;
using LorsavoDevice;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EAMxxx;
using Ralrarex.Plugins.Sensors.GCAxx;
using Ralrarex.Plugins.Sensors.GIMxxx;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Xunit;

namespace Ralrarex.Tests.CanOpen
{
    /// <summary>
    /// The CANopen sensor plugins (parts 032, 036, 037) in the start's container: a node of the
    /// plugin's vendor and product on the bus, connected by the program's CANopen device manager,
    /// gets the plugin's model type. The plugins' installers name their documents (a WPF value) and
    /// their models attach long parameters (a WPF colour in their device states): the type
    /// provider and the GIMxxx discriminator are registered as the installers register them, and
    /// the tests stop at the model type the manager picks.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class CanOpenSensorPluginTests
    {
        private const byte NodeId = 9;

        [Fact]
        public async Task An_EAMxxx_encoder_gets_the_model_of_its_product()
        {
            await AssertModel<EAMxxxDeviceModel0070>(new FlexSensorPluginTests.TypeProviderOf<EaMxxxDeviceModelTypeProvider>(), Node("TestNode.eds", 95, 112));
        }

        [Fact]
        public async Task A_GCAxx_cable_encoder_gets_the_model_of_its_product()
        {
            await AssertModel<GCAxxDeviceModel1Dim0521>(new FlexSensorPluginTests.TypeProviderOf<GCAxxDeviceModelTypeProvider>(), Node("TestNode.eds", 95, 1313));
        }

        [Fact]
        public async Task A_GIMxxx_inclinometer_gets_the_model_of_its_product_and_of_the_axes_it_answers_for()
        {
            await AssertModel<GIM500DeviceModel2Dim0040>(new GimParts(), CanOpenNodeBus.Node("Inclinometer.eds", NodeId));
            await AssertModel<Gim600DeviceModel1Dim0600>(new GimParts(), Node("TestNode.eds", 236, 1536));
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

        private static async Task AssertModel<TModel>(PluginInstaller plugin, CanOpenNode node) where TModel : IDeviceModel
        {
            await using var bus = await CanOpenNodeBus.Start(new[] { plugin }, node);
            var device = await bus.Manager.ConnectDevice(NodeId, bus.Channel);

            Assert.True(bus.Container.Resolve<IDeviceModelManager>().ExistsDeviceModelFor<TModel>(device));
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
