using Ralrarex.Plugins.Sensors.O200;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Xunit;

namespace Ralrarex.Tests.OpticalSensors
{
    /// <summary>
    /// The O200 plugin (part 041): its models attach long and state parameters, which hold WPF
    /// values, so the type provider's choice of model for an IO-Link sensor of its identity is
    /// tested and the rest is followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class O200PluginTests
    {
        [Fact]
        public void The_o200_type_provider_picks_the_model_of_the_device_id_of_its_vendor_alone()
        {
            var provider = new O200DeviceModelTypeProvider();

            Assert.Equal(typeof(O200DeviceModel221), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 8201)));
            Assert.Equal(typeof(O200DeviceModel227), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 227)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(888, 227)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 603)));
        }
    }
}
