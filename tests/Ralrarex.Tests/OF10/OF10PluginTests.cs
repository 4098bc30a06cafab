using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.OF10
{
    /// <summary>
    /// The OF10 plugin (part 045) in the start's container. Its installer names WPF-bound documents
    /// and its model attaches state parameters (WPF colours): neither loads here, so the type
    /// provider is registered as the installer registers it and the model's type is checked.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class OF10PluginTests
    {
        [Fact]
        public void An_of10_on_the_master_stand_in_gets_the_plugins_model_and_another_device_of_the_vendor_none()
        {
            using var container = StartTests.BuildContainer(null, new FlexSensorPluginTests.TypeProviderOf<OF10DeviceModelTypeProvider>());
            var models = container.Resolve<IDeviceModelManager>();

            Assert.True(models.ExistsDeviceModelFor<OF10DeviceModel101017>(FlexSensorPluginTests.IoLinkSensor(350, 101017)));
            Assert.False(models.ExistsDeviceModelFor<OF10DeviceModelBase>(FlexSensorPluginTests.IoLinkSensor(350, 101018)));
        }
    }
}
