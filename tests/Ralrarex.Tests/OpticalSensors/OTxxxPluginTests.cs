using Ralrarex.Plugins.Sensors.OTxxx;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Xunit;

namespace Ralrarex.Tests.OpticalSensors
{
    /// <summary>
    /// The OTxxx plugin (part 049) of issue 30. Its installer names documents and its models long
    /// and state parameters, which hold WPF values: the type provider's choice of model for an
    /// IO-Link sensor on the master stand-in is tested, the rest is followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class OTxxxPluginTests
    {
        [Fact]
        public void The_otxxx_type_provider_picks_the_model_of_the_device_id_of_its_vendor_and_none_for_another()
        {
            var provider = new OTxxxDeviceModelTypeProvider();

            Assert.Equal(typeof(OTxxxId251DeviceModel), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 251)));
            Assert.Equal(typeof(OTxxxId757DeviceModel), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 757)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(888, 757)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 603)));
        }
    }
}
