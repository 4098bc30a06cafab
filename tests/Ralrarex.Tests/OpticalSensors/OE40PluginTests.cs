using Ralrarex.Plugins.Sensors.OE40;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Xunit;

namespace Ralrarex.Tests.OpticalSensors
{
    /// <summary>
    /// The OE40 plugin (part 044). Its installer names documents and its models long and state
    /// parameters, which hold WPF values: the type provider's choice of model for an IO-Link sensor
    /// (on the master stand-in, described by the test IODD under its identity) is tested, the rest
    /// is followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class OE40PluginTests
    {
        [Fact]
        public void The_oe40_type_provider_picks_the_model_of_the_device_id_of_its_vendor_alone()
        {
            var provider = new OE40DeviceModelTypeProvider();

            Assert.Equal(typeof(OE40DeviceModel651), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 651)));
            Assert.Equal(typeof(OE40DeviceModel653), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 653)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(888, 651)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 603)));
        }
    }
}
