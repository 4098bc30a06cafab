using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.RR30
{
    /// <summary>
    /// The RR30 plugin (part 057) in the start's container. Its installer names WPF-bound documents
    /// and its models attach state parameters (WPF colours): neither loads here, so the type
    /// provider is registered as the installer registers it and the models' types are checked.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class RR30PluginTests
    {
        [Fact]
        public void An_rr30_on_the_master_stand_in_gets_the_plugins_model_and_another_device_of_the_vendor_none()
        {
            using var container = StartTests.BuildContainer(null, new FlexSensorPluginTests.TypeProviderOf<RR30DeviceModelTypeProvider>());
            var models = container.Resolve<IDeviceModelManager>();

            Assert.True(models.ExistsDeviceModelFor<RR30DeviceModel5001>(FlexSensorPluginTests.IoLinkSensor(350, 5001)));
            Assert.True(models.ExistsDeviceModelFor<RR30DeviceModel5007>(FlexSensorPluginTests.IoLinkSensor(350, 5007)));
            Assert.False(models.ExistsDeviceModelFor<RR30DeviceModelBase>(FlexSensorPluginTests.IoLinkSensor(350, 5002)));
            Assert.False(models.ExistsDeviceModelFor<RR30DeviceModelBase>(FlexSensorPluginTests.IoLinkSensor(888, 5001)));
        }
    }
}
